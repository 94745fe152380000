// Stand-in for the Steam client API (Steamworks): a plain stand-in for the ids, handles, enums and
// result structs that the game's workshop code names; the values mean what Steam's do.
using System;

namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultFileNotFound = 9
    }

    [Flags]
    public enum EItemState
    {
        k_EItemStateNone = 0,
        k_EItemStateSubscribed = 1,
        k_EItemStateInstalled = 4,
        k_EItemStateNeedsUpdate = 8
    }

    public enum ERemoteStoragePublishedFileVisibility
    {
        k_ERemoteStoragePublishedFileVisibilityPublic = 0
    }

    public enum EWorkshopFileType
    {
        k_EWorkshopFileTypeCommunity = 0
    }

    public enum EUGCMatchingUGCType
    {
        k_EUGCMatchingUGCType_Items = 0
    }

    public enum EUGCQuery
    {
        k_EUGCQuery_RankedByPublicationDate = 1,
        k_EUGCQuery_RankedByVotesUp = 10,
        k_EUGCQuery_RankedByTotalUniqueSubscriptions = 12
    }

    public enum EUserUGCList
    {
        k_EUserUGCList_Subscribed = 6
    }

    public enum EUserUGCListSortOrder
    {
        k_EUserUGCListSortOrder_CreationOrderDesc = 0
    }

    public struct AppId_t : IEquatable<AppId_t>
    {
        public static readonly AppId_t Invalid = new AppId_t(0);

        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }

        public bool Equals(AppId_t other)
        {
            return m_AppId == other.m_AppId;
        }

        public override bool Equals(object other)
        {
            return other is AppId_t id && Equals(id);
        }

        public override int GetHashCode()
        {
            return m_AppId.GetHashCode();
        }

        public override string ToString()
        {
            return m_AppId.ToString();
        }

        public static bool operator ==(AppId_t a, AppId_t b)
        {
            return a.m_AppId == b.m_AppId;
        }

        public static bool operator !=(AppId_t a, AppId_t b)
        {
            return a.m_AppId != b.m_AppId;
        }
    }

    public struct AccountID_t
    {
        public uint m_AccountID;

        public AccountID_t(uint value)
        {
            m_AccountID = value;
        }
    }

    /// <summary>A 64-bit Steam id; the low 32 bits are the account id.</summary>
    public struct CSteamID : IEquatable<CSteamID>
    {
        /// <summary>
        /// Unlike Steamworks.NET's CSteamID, this one does not override ToString, so printing an id
        /// gives the type name rather than its 64-bit number.
        /// </summary>
        public ulong m_SteamID;

        public CSteamID(ulong steamID)
        {
            m_SteamID = steamID;
        }

        public AccountID_t GetAccountID()
        {
            return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFul));
        }

        public bool Equals(CSteamID other)
        {
            return m_SteamID == other.m_SteamID;
        }

        public override bool Equals(object other)
        {
            return other is CSteamID id && Equals(id);
        }

        public override int GetHashCode()
        {
            return m_SteamID.GetHashCode();
        }

        public static bool operator ==(CSteamID a, CSteamID b)
        {
            return a.m_SteamID == b.m_SteamID;
        }

        public static bool operator !=(CSteamID a, CSteamID b)
        {
            return a.m_SteamID != b.m_SteamID;
        }

        public static explicit operator ulong(CSteamID id)
        {
            return id.m_SteamID;
        }
    }

    [Serializable]
    public struct PublishedFileId_t : IEquatable<PublishedFileId_t>
    {
        public static readonly PublishedFileId_t Invalid = new PublishedFileId_t(0);

        public ulong m_PublishedFileId;

        public PublishedFileId_t(ulong value)
        {
            m_PublishedFileId = value;
        }

        public bool Equals(PublishedFileId_t other)
        {
            return m_PublishedFileId == other.m_PublishedFileId;
        }

        public override bool Equals(object other)
        {
            return other is PublishedFileId_t id && Equals(id);
        }

        public override int GetHashCode()
        {
            return m_PublishedFileId.GetHashCode();
        }

        public override string ToString()
        {
            return m_PublishedFileId.ToString();
        }

        public static bool operator ==(PublishedFileId_t a, PublishedFileId_t b)
        {
            return a.m_PublishedFileId == b.m_PublishedFileId;
        }

        public static bool operator !=(PublishedFileId_t a, PublishedFileId_t b)
        {
            return a.m_PublishedFileId != b.m_PublishedFileId;
        }
    }

    /// <summary>The ticket of an asynchronous call; its result comes to the CallResult set on it.</summary>
    public struct SteamAPICall_t
    {
        /// <summary>
        /// Steamworks.NET's SteamAPICall_t also has == and != and a ToString that prints the
        /// number; this one has none of them, so tickets compare only through m_SteamAPICall, as
        /// the dispatcher does, and print as the type name.
        /// </summary>
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0);

        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value)
        {
            m_SteamAPICall = value;
        }
    }

    public struct UGCQueryHandle_t
    {
        /// <summary>
        /// Steamworks.NET gives this handle an Invalid value of all ones; this stub declares none.
        /// </summary>
        public ulong m_UGCQueryHandle;

        public UGCQueryHandle_t(ulong value)
        {
            m_UGCQueryHandle = value;
        }

        public override string ToString()
        {
            return m_UGCQueryHandle.ToString();
        }
    }

    public struct UGCUpdateHandle_t
    {
        public static readonly UGCUpdateHandle_t Invalid = new UGCUpdateHandle_t(ulong.MaxValue);

        public ulong m_UGCUpdateHandle;

        public UGCUpdateHandle_t(ulong value)
        {
            m_UGCUpdateHandle = value;
        }
    }

    /// <summary>A handle to a single stored file; this stand-in stores items as folders, so it is always Invalid.</summary>
    public struct UGCHandle_t
    {
        public static readonly UGCHandle_t Invalid = new UGCHandle_t(ulong.MaxValue);

        public ulong m_UGCHandle;

        public UGCHandle_t(ulong value)
        {
            m_UGCHandle = value;
        }

        public override string ToString()
        {
            return m_UGCHandle.ToString();
        }
    }

    /// <summary>What Steam knows of one workshop item.</summary>
    public struct SteamUGCDetails_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
        public EWorkshopFileType m_eFileType;
        public AppId_t m_nCreatorAppID;
        public AppId_t m_nConsumerAppID;
        public string m_rgchTitle;
        public string m_rgchDescription;
        public ulong m_ulSteamIDOwner;
        public uint m_rtimeCreated;
        public uint m_rtimeUpdated;
        public uint m_rtimeAddedToUserList;
        public ERemoteStoragePublishedFileVisibility m_eVisibility;
        public bool m_bBanned;
        public bool m_bAcceptedForUse;
        public bool m_bTagsTruncated;
        public string m_rgchTags;
        public UGCHandle_t m_hFile;
        public UGCHandle_t m_hPreviewFile;
        public string m_pchFileName;
        public int m_nFileSize;
        public int m_nPreviewFileSize;
        public string m_rgchURL;
        public uint m_unVotesUp;
        public uint m_unVotesDown;
        public float m_flScore;
        public uint m_unNumChildren;
    }

    public struct SteamUGCQueryCompleted_t
    {
        public const int k_iCallback = 3401;

        public UGCQueryHandle_t m_handle;
        public EResult m_eResult;
        public uint m_unNumResultsReturned;
        public uint m_unTotalMatchingResults;
        public bool m_bCachedData;
    }

    public struct SteamUGCRequestUGCDetailsResult_t
    {
        public const int k_iCallback = 3402;

        public SteamUGCDetails_t m_details;
        public bool m_bCachedData;
    }

    /// <summary>
    /// Steamworks.NET's result structs each carry a k_iCallback id; from here on this stub leaves
    /// it out, and its dispatcher matches results by their type instead.
    /// </summary>
    public struct CreateItemResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
        public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
    }

    public struct SubmitItemUpdateResult_t
    {
        public EResult m_eResult;
        public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
    }

    public struct ItemInstalled_t
    {
        public AppId_t m_unAppID;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct DownloadItemResult_t
    {
        public AppId_t m_unAppID;
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
    }

    public struct RemoteStorageSubscribePublishedFileResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct RemoteStorageUnsubscribePublishedFileResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct SetUserItemVoteResult_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
        public bool m_bVoteUp;
    }
}
