/*
 * Static pixel data for a light grid, with each cell a NeonDfBox.LightEn colour value. The glyphs
 * cover capital letters, digits and a few signs; each is 7 rows tall and 1 to 5 columns wide, and
 * uses only White and None. The animations are fixed lists of 7 by 7 frames. AllChars maps
 * characters to the glyph arrays, and AllAnims wraps frame lists, one single frame and three text
 * strings in named NeonDfAnim objects. Every array is indexed [row, column], the row count coming
 * from the outer initializer braces. All data is built once by static initializers and shared by
 * every caller of the two factory methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor {
    /// <summary>
    /// The class has no instance members, so everything is reached through static fields and the
    /// two static factory methods at the end. The fields are internal, so code outside this
    /// assembly reaches the data only through the public AllAnims and AllChars. The implicit public
    /// constructor would produce an object with no state of its own.
    /// </summary>
    public class NeonDfData {
        /// <summary>
        /// A one-frame list whose only frame is a new 7 by 7 array. A freshly allocated enum array
        /// starts with every cell at default(LightEn), the enum's zero value, so this frame carries
        /// no colours set here. Unlike the other fields it is not readonly: the field can be
        /// pointed at another list, and the list and its frame can be edited at run time. Any such
        /// change is seen by every reader, since there is a single static instance.
        /// </summary>
        internal static List<NeonDfBox.LightEn[,]> Clear = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[7, 7]
        };

        /// <summary>
        /// Glyph for the space character: 7 rows by 1 column, every cell left at default(LightEn).
        /// It keeps the 7-row height the other glyphs share while adding only one column, so a word
        /// gap is one column wide against five for most letters. For example, "WOO HOO!" gains just
        /// one column from its space.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,]
            Space = new NeonDfBox.LightEn[7, 1];

        /// <summary>
        /// Letter glyph, 7 rows by 5 columns. Row 0 lights the middle three columns to round the
        /// top, rows 1-2 and 4-6 light only columns 0 and 4, and row 3 lights all five as the
        /// crossbar. As with every glyph here, readonly fixes only the field's reference. The cells
        /// stay writable, and AllChars hands this same instance to every caller, so editing a cell
        /// changes the glyph for all text drawn afterwards.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charA = {
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            }
        };

        /// <summary>
        /// 7x5 glyph made of three bars, on rows 0, 3 and 6, each lighting columns 0-3. They are
        /// joined by column 0 on every row and by column 4 on rows 1-2 and 4-5. Column 4 stays dark
        /// on the three bar rows, which rounds the right corners of both bowls; lighting those
        /// cells would square them off. Rows 0-3 are the same as charD's rows 0-2 plus charB's own
        /// middle bar.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charB = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            }
        };

        /// <summary>
        /// 7x5 open ring. Rows 0 and 6 light columns 1-3, rows 1 and 5 light both side columns, and
        /// rows 2-4 light only column 0. The opening is column 4 on rows 2-4. charG and charO share
        /// this outline but differ inside that region: charO closes it, and charG adds a spur.
        /// Compare the three when editing one of them.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charC = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
        };

        /// <summary>
        /// 7x5 glyph whose column 0 is lit on all seven rows, while column 4 is lit only on rows
        /// 1-5. Rows 0 and 6 light columns 0-3. Leaving (0,4) and (6,4) dark rounds the right side.
        /// charD differs from charO only in the left corners (0,0) and (6,0), which are lit here
        /// and dark in charO.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charD = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            }
        };

        /// <summary>
        /// 7x5 glyph: column 0 lit on every row, rows 0 and 6 lit across all five columns, and row
        /// 3 lit on columns 0-3 only. The one-cell-shorter middle bar keeps it apart from the full
        /// top and bottom bars. charF matches this glyph in rows 0-5 and differs only in row 6.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charE = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.White
            }
        };

        /// <summary>
        /// 7x5 glyph equal to charE in rows 0 to 5: a full top bar, a column 0 spine and a
        /// four-cell bar on row 3. Row 6 lights only column 0, so the bottom is open where charE
        /// has its full bar. The two glyphs differ by exactly four cells, (6,1) to (6,4).
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charF = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph. Row 0 lights columns 1-4, leaving only the top-left corner dark. Column 0
        /// runs down rows 1-5, and row 6 lights columns 1-3. Column 4 is lit on rows 1, 3, 4 and 5
        /// but not on row 2, and row 3 also lights column 3. That two-cell spur at (3,3)-(3,4) is
        /// what separates it from charC's outline.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charG = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph of two full-height side columns, 0 and 4, joined by a crossbar across all of
        /// row 3. The crossbar sits on the same row as those in charA and charK, so the bars line
        /// up when these letters are set side by side. Rows r and 6 - r are identical, making it
        /// symmetric top to bottom as well as left to right.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charH = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// Narrow glyph, 7 rows by 3 columns. Rows 0 and 6 light all three cells as serifs, and
        /// rows 1-5 light only the centre column 1. A layout that reads each glyph's width from
        /// GetLength(1) places it flush with its neighbours, while a fixed 5-column step would
        /// leave two empty columns after it.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charI = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x5 glyph. Row 0 lights columns 2-4, and column 3 carries the stem on rows 1-5. Column 0
        /// is lit on rows 4-5 for the left side of the hook, and row 6 lights columns 1-2 to close
        /// it. Column 4 is dark from row 1 down, so below the top bar the glyph's right edge is
        /// empty.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charJ = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph. Column 0 is lit on every row, and rows 0-2 step a diagonal up and to the
        /// right through (2,2), (1,3) and (0,4). Row 3 lights all five columns, and rows 4-6 light
        /// only columns 0 and 4. Its lower half therefore matches charH's rows 3-6 cell for cell.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charK = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// Glyph 7 rows by 4 columns. Column 0 is lit on all rows, row 6 lights all four columns,
        /// and row 5 also lights column 3, turning up the right end of the base. At width 4 it is
        /// one column narrower than most letters, which shortens any word containing it by one
        /// column.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charL = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x5 glyph, row by row: row 0 lights columns 0-1, rows 1-3 light columns 0, 2 and 4, and
        /// rows 4-6 light columns 0 and 3. Column 0 is the only column lit on every row. Column 1
        /// is lit only at (0,1), and column 4 only on rows 1-3.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charM = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph with columns 0 and 4 lit on all seven rows. The diagonal between them runs
        /// through (1,1), then column 2 on rows 2-4, then (5,3). The inner rows 1-5 are five rows
        /// spread over three inner columns, so the middle column takes three of them.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charN = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x5 ring: rows 0 and 6 light columns 1-3, rows 1-5 light columns 0 and 4, and all four
        /// corner cells are dark. It is symmetric both top to bottom and left to right. charU
        /// matches it from row 1 down, and charD adds only the two left corners.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charO = {
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            }
        };

        /// <summary>
        /// 7x5 glyph. Column 0 is lit on every row, rows 0 and 4 light columns 0-3, and column 4 is
        /// lit on rows 1-3. That closes a bowl three rows deep, taller than charB's two-row bowls.
        /// Rows 5-6 light only column 0. charR shares rows 0-4 exactly and differs only in the two
        /// rows below the bowl.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charP = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            }
        };

        /// <summary>
        /// 7x5 glyph whose oval sits in columns 0-3. Rows 0 and 6 light columns 1-2, and rows 1-5
        /// light columns 0 and 3. Row 4 adds (4,2) and row 5 adds (5,4), forming the tail across
        /// the lower right of the oval. (5,4) is the only cell lit in column 4, so without it the
        /// glyph would be effectively 4 columns wide.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charQ = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph sharing rows 0-4 with charP, including the bowl closed on row 4. The leg then
        /// lights (5,2) on row 5 and (6,3) and (6,4) on row 6, stepping down and to the right from
        /// the bowl to the bottom-right corner.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charR = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x5 glyph. Rows 0, 3 and 6 light columns 1-3. The upper curve lights column 0 on rows
        /// 1-2 and column 4 on row 1; the lower curve lights column 4 on rows 4-5 and column 0 on
        /// row 5. It is point-symmetric: a half turn maps each lit cell (r, c) to another lit cell
        /// (6 - r, 4 - c). For example, (1,0) goes to (5,4) and (2,0) to (4,4).
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charS = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph: row 0 lit across all five columns, and column 2 lit on rows 1-6. Column 2 is
        /// the centre of a 5-wide box, so the stem sits two columns from either edge and the glyph
        /// is left-right symmetric.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charT = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph. Columns 0 and 4 are lit on rows 0-5, and row 6 lights columns 1-3, leaving
        /// the bottom corners dark to round the base. It matches charO from row 1 down; only row 0
        /// differs, lighting the two side columns where charO lights the middle three.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charU = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph narrowing in three steps: columns 0 and 4 on rows 0-2, columns 1 and 3 on rows
        /// 3-5, and column 2 alone on row 6. charY shares rows 0-3, then continues straight down
        /// column 2 where this glyph keeps the two inner columns for two more rows.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charV = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph. Columns 0 and 4 are lit on rows 0-4, column 2 is also lit on rows 3-4, and
        /// rows 5-6 light columns 1 and 3. The inner stroke ends at row 3, and the outer strokes
        /// move inward one column for the bottom two rows.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charW = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph. Columns 0 and 4 are lit on rows 0-1 and 5-6, columns 1 and 3 on rows 2 and 4,
        /// and only (3,2) at the centre. Mapping rows r to 6 - r, or columns c to 4 - c, leaves
        /// every lit cell lit, so it is symmetric about both its middle row and its middle column.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charX = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x5 glyph: columns 0 and 4 on rows 0-2, columns 1 and 3 on row 3, then column 2 alone on
        /// rows 4-6 as the stem. The arms meet at (4,2), one row higher than charV's point at
        /// (6,2).
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charY = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x5 glyph. Rows 0 and 6 light all five columns. The diagonal lights one cell per row in
        /// rows 1-5, stepping one column left per row from (1,4) to (5,0). Five inner rows over
        /// five columns make an even one-to-one stair.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] charZ = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None,
                NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White,
                NeonDfBox.LightEn.White
            }
        };

        /// <summary>
        /// Digit glyph, 7 rows by 3 columns. The stem is column 1 on rows 0-5, with a flag at (1,0)
        /// and a full base on row 6. Like charI it is 3 wide, so a string such as "10" takes 3 + 4
        /// = 7 glyph columns rather than 8.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num1 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x4 digit. Row 0 lights columns 1-2 and row 1 lights columns 0 and 3. The stroke then
        /// descends one cell per row through (2,3), (3,2), (4,1) and (5,0) to a full base on row 6.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num2 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x4 digit. Rows 0, 3 and 6 light columns 1-2. Column 3 is lit on rows 1, 2, 4 and 5, and
        /// column 0 only on rows 1 and 5. Every row r matches row 6 - r, so the glyph is symmetric
        /// top to bottom.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num3 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x4 digit. Columns 0 and 3 are lit on rows 0-3, and row 4 lights columns 1-3, so the
        /// left column stops at row 3 and (4,0) is dark. Column 3 alone continues on rows 5-6,
        /// making it the only column lit on all seven rows.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num4 = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x4 digit: row 0 full width, column 0 on rows 1-2, row 3 on columns 0-2, column 3 on
        /// rows 4-5, and row 6 on columns 0-2. (3,3) and (6,3) stay dark, which rounds both corners
        /// of the lower bowl.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num5 = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None
            }
        };

        /// <summary>
        /// 7x4 digit. The top is rounded on rows 0-1, with (1,3) lit as the start of the curve.
        /// Column 0 runs rows 1-5, row 3 lights columns 0-2 to begin the loop, and the loop closes
        /// through column 3 on rows 4-5 and columns 1-2 on row 6. (2,3) and (3,3) are dark, which
        /// opens the upper right.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num6 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x4 digit. Row 0 is full width, and (1,0) and (1,3) add short drops at both ends of the
        /// top bar. The stroke then steps left one column per row from (2,3) to (5,0) and stays in
        /// column 0 on row 6.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num7 = {
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None
            },
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None
            }
        };

        /// <summary>
        /// 7x4 digit of two stacked loops sharing row 3. Rows 0, 3 and 6 light columns 1-2, and
        /// rows 1-2 and 4-5 light columns 0 and 3. It is symmetric both top to bottom and left to
        /// right, and num9 copies its rows 0-3 exactly.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num8 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x4 digit whose upper loop equals num8's rows 0-3. Instead of a second loop, the tail
        /// runs down and to the left one cell per row through (4,2), (5,1) and (6,0), ending at the
        /// bottom-left corner.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num9 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 7x4 digit. Rows 0 and 6 light columns 1-2, and columns 0 and 3 are lit on rows 1-5. Two
        /// extra cells inside the oval are also lit: (1,2) and (5,1). Row 1 therefore reads lit,
        /// dark, lit, lit, and row 5 reads lit, lit, dark, lit. This breaks the top-to-bottom
        /// symmetry that num8 has.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] num0 = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// 4-wide glyph with only row 6 lit, across all columns, drawing a bar along the bottom
        /// edge. AllChars maps it to '_', while the space character uses the 1-wide blank Space.
        /// The two spacing glyphs differ in both width and lit cells.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] SignSpace = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x4 glyph: a stroke rising from (6,0) to (0,3). Columns 0 and 3 hold one cell each,
        /// column 1 holds rows 3-5 and column 2 holds rows 1-2. That is four columns over seven
        /// rows: 1 + 3 + 2 + 1 = 7.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] SignSlash = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// Exact left-right mirror of SignSlash: each lit cell (r, c) there appears here as (r, 3 -
        /// c), running from (0,0) down to (6,3). For example, SignSlash's (3,1) becomes (3,2) here.
        /// Editing one of the pair without the other breaks the mirror.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] SignBackSlash = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 7x4 glyph. Columns 1 and 3 are lit on all seven rows, and rows 1 and 5 are lit across
        /// all four columns as the two cross bars. Column 0 is therefore lit only on rows 1 and 5,
        /// and column 2 only on those same two rows.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] SignHashtag = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White
            },
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
            {
                NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White
            },
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// 4-wide glyph that lights only column 0: rows 0-3 as the bar, row 6 as the dot, and rows
        /// 4-5 dark as the gap. Columns 1-3 stay dark on every row, so the mark sits at the left
        /// and the three dark columns pad it to the 4-column width of the other signs.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] SignExclamation = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
        };

        /// <summary>
        /// Six 7x7 frames, each filled with one colour, stepping through Pink25, Pink50, Pink75,
        /// Pink, Pink50 and Pink25. Played in list order this ramps up to full Pink and back down.
        /// The rise takes three steps from Pink25, but the fall takes two because Pink75 is not
        /// repeated on the way down. AllAnims registers this list as "Alpha1".
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Alpha1 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                }
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
                {NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
                {NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75}
            },
            new NeonDfBox.LightEn[,] {
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                },
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                },
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                },
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                },
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                },
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                },
                {
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink,
                    NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink
                }
            },
            new NeonDfBox.LightEn[,] {
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                },
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                },
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                },
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                },
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                },
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                },
                {
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50,
                    NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50
                }
            },
            new NeonDfBox.LightEn[,] {
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                },
                {
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25,
                    NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25
                }
            }
        };

        /// <summary>
        /// Thirteen 7x7 frames of a green chevron travelling from the right edge to the left. The
        /// point is on row 3, and each row shifts one column right per row of distance from row 3.
        /// The tip cell is Green, followed rightward by Green75, Green50 and Green25. Frames 1-3
        /// grow it in from column 6, frame 4 puts the tip at (3,3), and frame 7 at (3,0). Frames
        /// 8-13 slide it off; the last shows only Green25 at (0,0) and (6,0).
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Alpha2 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            }
        };

        /// <summary>
        /// A single 7x7 frame, identical cell for cell to the seventh frame of Alpha2. In row r the
        /// Green tip sits at column |r - 3|, followed by Green75, Green50 and Green25. Row 1, for
        /// example, has its tip at column 2 and lights columns 2-5. AllAnims passes this lone array
        /// where the other animations pass lists, so the NeonDfAnim constructor it reaches takes a
        /// single two-dimensional array.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] Alpha2P = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25}
        };

        /// <summary>
        /// Another copy, cell for cell, of Alpha2P and therefore of Alpha2's seventh frame. In row
        /// 0 the tip is at column 3 and columns 3-6 are lit; in row 3 the tip is at column 0 and
        /// columns 0-3 are lit. It is a separate array, so changing one copy does not change the
        /// others.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] Panorama = {
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25}
        };

        /// <summary>
        /// A 7-row by 14-column array, twice the width of the 7-column frames around it. A White
        /// band eight cells wide runs diagonally, from columns 0-7 on row 0 to columns 6-13 on row
        /// 6, moving one column right per row. Green fills a triangle at the top right on rows 0-2,
        /// Pink one at the bottom left on rows 4-6, and dark cells separate the band from each.
        /// </summary>
        internal static readonly NeonDfBox.LightEn[,] PanoramaTest = {
            {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
            {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
            {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
        };

        /// <summary>
        /// Six 7x7 frames that shrink a Blue and Pink figure toward the centre. Frame 1 is solid
        /// Blue and frame 2 adds Pink corners. Frame 3 turns the outer ring Pink with its corners
        /// dark. Frame 4 moves the Pink ring one cell inward around a five-cell Blue plus. Frame 5
        /// is a Pink plus centred on (3,3), and frame 6 lights only (3,3) in Pink.
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Anim5 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            }
        };

        /// <summary>
        /// Five 7x7 checkerboards. Cells where row + column is even take the first colour of a pair
        /// and odd cells the second: White/None, Pink/White, Pink/Green, Blue/Green, then
        /// Blue/None. From frame 2 on, each step changes only one parity class. For example, (0,0),
        /// with sum 0, reads White, Pink, Pink, Blue, Blue, while (1,2), with sum 3, reads None,
        /// White, Green, Green, None.
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Anim4 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue}
            }
        };

        /// <summary>
        /// Seven 7x7 frames of concentric square outlines. White rings shrink from the outer border
        /// in frame 1, to the inset ring on rows and columns 1-5 in frame 2, to the 3x3 ring around
        /// the centre in frame 3. Frame 4 lights only (3,3), in Green. Frames 5-7 grow Green rings
        /// back out through the same three sizes. Apart from frame 4, each frame lights exactly one
        /// ring.
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Anim3 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green}
            }
        };

        /// <summary>
        /// Sixteen 7x7 frames sweeping diagonals from the top-left corner to the bottom-right. In
        /// frame k, counting from 1, Pink lights cells whose row + column is k - 2 or k - 1, and
        /// White lights cells whose sum is k - 4, with one dark diagonal between. Sums run from 0
        /// at (0,0) to 12 at (6,6), so the White line reaches the last corner in frame 16. In frame
        /// 4, for example, White is at (0,0) and Pink covers sums 2 and 3, such as (1,1) and (0,3).
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Anim2 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
            }
        };

        /// <summary>
        /// Thirty-one 7x7 frames in phases. Frames 1-4 grow a Green-edged White square from the
        /// centre. Frames 5-7 hollow it until only a White border is left. Frames 8-12 grow a Pink
        /// X with White between its arms and a Blue centre. Frames 13-16 spread Blue from a 3x3
        /// centre until solid. Frames 17-20 send White points from the centre to the corners.
        /// Frames 21-27 turn a Pink cross through tilted steps to an X and back. Frames 28-31
        /// switch cells off until only scattered Pink and Blue remain.
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Anim1 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}
            }
        };

        /// <summary>
        /// Four 7x7 frames of scattered cells in White, Pink, Green and Blue, with dark cells
        /// between them. The pattern is fixed data rather than generated when played, so it is
        /// identical on every run. AllAnims registers it as "Random1". Cell (0,3) is Pink in all
        /// four frames.
        /// </summary>
        internal static readonly List<NeonDfBox.LightEn[,]> Rnd1 = new List<NeonDfBox.LightEn[,]> {
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
            },
            new NeonDfBox.LightEn[,] {
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
                {NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
                {NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
            }
        };

        /// <summary>
        /// Builds a new list of eleven NeonDfAnim objects on each call. Six frame lists (Anim5,
        /// Anim4, Anim3, Anim2, Anim1, Rnd1) are each passed with 20 as the second argument. Alpha1
        /// as a list, Alpha2P as one frame, and three text strings follow, each with 6. The static
        /// arrays are passed by reference; this method copies nothing itself.
        /// </summary>
        public static List<NeonDfAnim> AllAnims() {
            // Entries are added in a fixed order, so each animation's index in the returned list
            // follows the Add calls below: index 0 is Anim5, index 5 is Random1, index 10 is
            // WooHoo.
            var list = new List<NeonDfAnim>();
            // The object initializer assigns Name after the constructor has returned, so nothing
            // the constructor does can see this name. Here the name string equals the field name.
            list.Add(new NeonDfAnim(Anim5, 20){Name = "Anim5"});
            // Names are plain string literals, so renaming a field leaves the animation's
            // registered name unchanged, and vice versa.
            list.Add(new NeonDfAnim(Anim4, 20) { Name = "Anim4" });
            // Seven-frame ring list, passed with the same 20 as the other frame lists.
            list.Add(new NeonDfAnim(Anim3, 20){Name = "Anim3"});
            // Sixteen-frame diagonal sweep, the longest list here after Anim1.
            list.Add(new NeonDfAnim(Anim2, 20) { Name = "Anim2" });
            // Thirty-one-frame list, the longest sequence in this class, still passed with 20 like
            // the shorter lists.
            list.Add(new NeonDfAnim(Anim1, 20) { Name = "Anim1" });
            // The registered name differs from the field: the Rnd1 data is listed as "Random1", so
            // a lookup by name needs that string, not the field name.
            list.Add(new NeonDfAnim(Rnd1, 20) { Name = "Random1" });
            // The first entry passed with 6 rather than 20; every entry from here to the end of
            // the list passes 6.
            list.Add(new NeonDfAnim(Alpha1, 6) { Name = "Alpha1" });
            // Passes the single-frame array Alpha2P rather than the thirteen-frame list Alpha2, so
            // this entry wraps one frame.
            list.Add(new NeonDfAnim(Alpha2P, 6) { Name = "Alpha2P" });
            // Text entry: the first argument is a string rather than frames, and its Name is the
            // same string as the text itself.
            list.Add(new NeonDfAnim("Party Hard", 6){Name = "Party Hard"});
            // The name "Dance" is shorter than the text "Dance Dance", so the text shown and the
            // name that identifies the entry differ.
            list.Add(new NeonDfAnim("Dance Dance", 6) { Name = "Dance" });
            // Every character of "WOO HOO!" has a key in AllChars. Using the glyph widths alone,
            // W, O, O, space, H, O, O and ! give 5+5+5+1+5+5+5+4 = 35 columns, five times the
            // 7-column grid width, before any gap a layout adds between glyphs.
            list.Add(new NeonDfAnim("WOO HOO!", 6) { Name = "WooHoo" });
            return list;
        }

        /// <summary>
        /// Builds a new character-to-glyph dictionary on each call, with 42 entries: 26 capital
        /// letters, 10 digits, and '_', '!', '/', '\\', '#' and the space. Keys are matched
        /// exactly, so lowercase letters and any unlisted character are absent. The indexer throws
        /// KeyNotFoundException for such a key, while TryGetValue returns false. Each call returns
        /// a separate dictionary, but every value is the same shared static array.
        /// </summary>
        public static Dictionary<char, NeonDfBox.LightEn[,]> AllChars() {
            // Dictionary.Add throws ArgumentException on a repeated key, so each character below
            // may appear once only. Adding a second glyph for an existing key would make every
            // call to this method throw.
            var dict = new Dictionary<char, NeonDfBox.LightEn[,]>();
            // Letter keys are the uppercase characters themselves; most letter glyphs, like this
            // one, are 5 columns wide.
            dict.Add('A', charA);
            dict.Add('B', charB);
            dict.Add('C', charC);
            dict.Add('D', charD);
            dict.Add('E', charE);
            // 'E' and 'F' map to glyphs that are equal except in row 6, so a change to the shared
            // rows usually needs making in both.
            dict.Add('F', charF);
            dict.Add('G', charG);
            dict.Add('H', charH);
            // 'I' maps to a 3-column glyph, two columns narrower than most letters.
            dict.Add('I', charI);
            dict.Add('J', charJ);
            dict.Add('K', charK);
            // 'L' maps to a 4-column glyph, one column narrower than most letters.
            dict.Add('L', charL);
            dict.Add('M', charM);
            dict.Add('N', charN);
            dict.Add('O', charO);
            // 'P' and 'R' map to glyphs that share rows 0-4 and differ only below the bowl.
            dict.Add('P', charP);
            dict.Add('Q', charQ);
            dict.Add('R', charR);
            dict.Add('S', charS);
            dict.Add('T', charT);
            dict.Add('U', charU);
            dict.Add('V', charV);
            dict.Add('W', charW);
            dict.Add('X', charX);
            dict.Add('Y', charY);
            // Last letter key; letters A to Z account for 26 of the 42 entries.
            dict.Add('Z', charZ);
            // '1' maps to a 3-column glyph; the other nine digits are 4 columns wide.
            dict.Add('1', num1);
            dict.Add('2', num2);
            dict.Add('3', num3);
            dict.Add('4', num4);
            dict.Add('5', num5);
            dict.Add('6', num6);
            dict.Add('7', num7);
            dict.Add('8', num8);
            dict.Add('9', num9);
            // '0' is added after '9', but insertion order does not matter for key lookup.
            dict.Add('0', num0);
            // '_' maps to SignSpace, the 4-wide glyph lit only along its bottom row, not to the
            // blank Space used for ' '.
            dict.Add('_', SignSpace);
            // '!' maps to a 4-wide glyph lit only in column 0, so it carries three dark columns of
            // padding on its right.
            dict.Add('!', SignExclamation);
            // '/' and the backslash below map to glyphs that mirror each other column for column.
            dict.Add('/', SignSlash);
            // The key is written '\\' because a single backslash inside a char literal starts an
            // escape sequence; the key is one backslash character.
            dict.Add('\\', SignBackSlash);
            // '#' maps to a 4-wide glyph with two full-height columns and two full-width bars.
            dict.Add('#', SignHashtag);
            // The space character maps to the 1-column blank glyph, the narrowest entry in the
            // dictionary.
            dict.Add(' ', Space);
            return dict;
        }
    }
}
