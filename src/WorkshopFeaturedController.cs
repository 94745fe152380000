using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using UnityEngine;

/// <summary>
/// The workshop levels featured by the game's makers, each from a date on: the list
/// Resources/Workshop/Featured, one "yyyy-MM-dd publishedFileId" a line. The daily item is the
/// featured level of the latest date that has come; the menu shows its preview.
/// </summary>
public class WorkshopFeaturedController
{
    private struct FeaturedEntry
    {
        public DateTime Date;
        public ulong PublishedFileId;
    }

    private static readonly WorkshopFeaturedController _instance = new WorkshopFeaturedController();

    public static WorkshopFeaturedController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Whether the menu's preview picture is the daily item's.
    /// </summary>
    public bool IsPreviewWorkshop;
    /// <summary>
    /// The preview picture last loaded, for the next button that shows it.
    /// </summary>
    public Texture savePreviewTexture;

    private readonly List<FeaturedEntry> _featured = new List<FeaturedEntry>();

    public static void Init()
    {
        _instance._featured.Clear();
        var list = Resources.Load("Workshop/Featured") as TextAsset;
        if (list == null)
        {
            return;
        }
        foreach (string line in list.text.Split('\n'))
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
            {
                continue;
            }
            _instance._featured.Add(new FeaturedEntry
            {
                Date = DateTime.ParseExact(words[0], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                PublishedFileId = ulong.Parse(words[1])
            });
        }
    }

    /// <summary>
    /// The ids of the featured levels whose date has come; an empty list when there is none (an
    /// absent list is an empty one), whose details query then loads no items.
    /// </summary>
    public static List<ulong> GetPublishedFileIdWithDateFilter()
    {
        return _instance._featured.FindAll(e => e.Date <= DateTime.Today).ConvertAll(e => e.PublishedFileId);
    }

    /// <summary>
    /// The loaded workshop item of the featured level of the latest date that has come; null
    /// while its details are not loaded.
    /// </summary>
    public static WorkshopItem GetDailyItem()
    {
        FeaturedEntry? daily = null;
        foreach (var entry in _instance._featured)
        {
            if (entry.Date <= DateTime.Today && (daily == null || entry.Date >= daily.Value.Date))
            {
                daily = entry;
            }
        }
        var items = WorkshopContentController.GetFeaturedItemList();
        if (daily == null || items == null)
        {
            return null;
        }
        return items.Find(e => e.publishedFileId.m_PublishedFileId == daily.Value.PublishedFileId);
    }
}
