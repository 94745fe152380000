/*
 * Holds one Steam Workshop level: its id, texts, owner, local paths, download state and the user's
 * vote. One constructor fills it from a Steam UGC query result and the other describes a local
 * level, with isLocal set. SetCurrentState turns Steam's item-state flags and the presence of a
 * "level" file into a WorkshopItemStateE, asking WorkshopContentController to download or
 * unsubscribe where needed. IsReadyToUse and IsValid then report that state to callers.
 */
using System;
using System.IO;
using Assets.Scripts.Controllers.Engine;
using Steamworks;
using UnityEngine;

using Assets.Scripts.Controllers.Engine;
using System.IO;
using Steamworks;



namespace Assets.Scripts.Controllers.Engine.SteamWorkshop
{
    public class WorkshopItem
    {
        public PublishedFileId_t publishedFileId;
        public string itemPath = string.Empty;
        public string itemPrewiewPath = string.Empty;
        public string title = string.Empty;
        public string description = string.Empty;
        public WorkshopItemStateE currentState;
        public bool canEdit;
        public bool isLocal;
        public bool isSubscribed;
        public string localPath;
        public ulong owner;
        /// <summary>
        /// 1 for an up vote, -1 for a down vote, 0 for none.
        /// </summary>
        public int userVote = 0;


        public WorkshopItem(SteamUGCDetails_t details, string itemPrewiewPath)
        {
            this.publishedFileId = details.m_nPublishedFileId;
            this.itemPrewiewPath = itemPrewiewPath;
            this.title = details.m_rgchTitle;
            this.description = details.m_rgchDescription;
            this.owner = details.m_ulSteamIDOwner;
            this.localPath = string.Empty;
            this.currentState = WorkshopItemStateE.Undefined;
        }

        public WorkshopItem(PublishedFileId_t publishedFileId, string title, string description, string itemPrewiewPath, ulong owner, string localPath)
        {
            this.publishedFileId = publishedFileId;
            this.itemPrewiewPath = itemPrewiewPath;
            this.title = title;
            this.description = description;
            this.owner = owner;
            this.isLocal = true;
            this.localPath = localPath;
            this.currentState = WorkshopItemStateE.Undefined;
        }

        public void SetLocalTemplate()
        {
            this.currentState = WorkshopItemStateE.Downloaded;
        }
  
        /// <summary>
        /// Decides the state only while it is still Undefined, testing the cases in order, and the
        /// first match leaves Undefined so later checks are skipped. For example, flags
        /// Installed|NeedsUpdate with a level file present give NeedDownload and a download
        /// request. Installed with no level file gives Error and an unsubscribe. Anything else left
        /// Undefined becomes NeedDownload. Later calls only update itemPath.
        /// </summary>
        public void SetCurrentState(EItemState state, string path)
        {
            // A null path keeps the previous itemPath.
            if (path != null)
            {
                itemPath = path;
            }

            // The item counts as installed on disk only if a file named "level" exists directly
            // under itemPath.
            bool itemInstalled = File.Exists(itemPath + "/level");

            if (currentState.Equals(WorkshopItemStateE.Undefined) && (state & EItemState.k_EItemStateNeedsUpdate) == EItemState.k_EItemStateNeedsUpdate && itemInstalled)
            {
                currentState = WorkshopItemStateE.NeedDownload;
                WorkshopContentController.DownloadItem(this.publishedFileId);
            }

            if (currentState.Equals(WorkshopItemStateE.Undefined) && (state & EItemState.k_EItemStateInstalled) == EItemState.k_EItemStateInstalled && itemInstalled)
            {
                currentState = WorkshopItemStateE.Downloaded;
            }

            if (currentState.Equals(WorkshopItemStateE.Undefined) && (state & EItemState.k_EItemStateInstalled) == EItemState.k_EItemStateInstalled && !itemInstalled)
            {
                currentState = WorkshopItemStateE.Error;
                WorkshopContentController.UnsubscribeItem(this.publishedFileId);
            }

            if (currentState.Equals(WorkshopItemStateE.Undefined))
            {
                currentState = WorkshopItemStateE.NeedDownload;
            }  
        }

        /// <summary>
        /// True when the logged-in Steam user's id equals the stored owner id.
        /// </summary>
        public bool CheckCanEdit()
        {
            return SteamUser.GetSteamID() == new CSteamID(owner);
        }

        public bool IsLocal()
        {
            return isLocal;
        }

        /// <summary>
        /// Local items count as ready whatever their state.
        /// </summary>
        public bool IsReadyToUse()
        {
            return currentState.Equals(WorkshopItemStateE.Downloaded) || isLocal;
        }

        public bool IsValid()
        {
            return !currentState.Equals(WorkshopItemStateE.Error);
        }

        public void SetDownloadedState()
        {
            Debug.Log("SetDownloadedState" + publishedFileId.ToString());
            this.currentState = WorkshopItemStateE.Downloaded;
        }

        /// <summary>
        /// Numbering starts at 1, so the default value 0 is none of these names. The constructors
        /// set Undefined explicitly.
        /// </summary>
        public enum WorkshopItemStateE
        {
            Undefined = 1,
            NeedDownload,
            Downloaded,
            Error
        }


        public void UpVote()
        {
            userVote = 1;
        }

        public bool IsUpVote()
        {
            return userVote == 1;
        }

        public bool IsDownVote()
        {
            return userVote == -1;
        }

        public void DownVote()
        {
            userVote = -1;
        }

        /// <summary>
        /// Only the sign matters; 0 leaves the current vote unchanged.
        /// </summary>
        public void Vote(int vote)
        {
            if (vote > 0)
            {
                UpVote();
            }
            else if (vote < 0)
            {
                DownVote();
            }
        }
    }
}
