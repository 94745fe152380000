/*
 * Declares an empty class DialogZoomPointEditor with no fields or methods.
 */
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    public class DialogZoomPointEditor
    {
       
    }
}
