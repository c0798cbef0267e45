/*
 * Loads game prefabs from Unity Resources in named categories and caches them by path in one
 * eagerly created instance. loadAssetsAsync and loadGameAssetsAsync run a coroutine on
 * BaseController that loads one path per frame and reports fractional progress. When every path is
 * done, the coroutine marks the category loaded and calls onComplete, while a loadsRunning counter
 * backs isLoading. The two getters read the shared cache afterwards, by full path or by last path
 * segment, and initialize only answers one frame later, since no asset bundles are involved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameLoaderConstants;
using UnityEngine;

/// <summary>
/// Loads the prefabs of the common assets and of each game, one item a frame, and keeps them by
/// path. Everything ships with the player, so nothing is downloaded.
/// </summary>
public class GameLoader
{
    private static readonly GameLoader instance = new GameLoader();

    /// <summary>
    /// Resource paths per category, relative to a Resources folder; a category's array order is its
    /// load order and sets its progress steps.
    /// </summary>
    private static readonly Dictionary<GameAssetCategory, string[]> assetPaths = new Dictionary<GameAssetCategory, string[]>
    {
        { GameAssetCategory.k_eCommonAssets, new string[] {
            "Prefabs/Common/Popups/InformationPopup",
            "Prefabs/Common/Popups/DisconnectionPopup",
            "Prefabs/Common/Popups/NfbloginScript",
            "Prefabs/Common/Popups/SettingsPopup",
            "Prefabs/Common/Popups/AboutScript",
            "Prefabs/Common/Popups/RateUsScript",
            "Prefabs/Common/Popups/AdhocBasePopup",
            "Prefabs/Common/Popups/ReturningBonusPopup",
            "Prefabs/Common/Popups/ConversionAnimPopup",
            "Prefabs/Common/Popups/StorePopup",
            "Prefabs/Common/Popups/PaymentFailurePopupScript",
            "Prefabs/Common/Popups/PaymentSuccessPopupScript",
            "Prefabs/Common/Popups/NotEnoughChipsPopup",
            "Prefabs/Common/ContextualDealScript",
            "Prefabs/Common/Lobby/PlayButton",
            "Prefabs/Common/Popups/MegaBonusPopUp",
            "Prefabs/Common/Popups/MegaBonusGotBonus",
            "Prefabs/Common/ChipsFlying",
            "Prefabs/Common/Popups/SwithLobbyPopupScript",
            "Prefabs/Common/Popups/SwitchPopupScript",
            "Prefabs/Common/Popups/SwitchGameGotBonusPopup",
        } },
        { GameAssetCategory.k_eTeenpattiAssets, new string[] {
            "Prefabs/TeenPatti/ForceCardUseConfirmPopup",
            "Prefabs/TeenPatti/ForceShowPopup",
            "Prefabs/TeenPatti/NolimitCountPopup",
            "Prefabs/TeenPatti/BonusWindow",
        } },
        { GameAssetCategory.k_eRummyAssets, new string[] {
            "Prefabs/Rummy/RummyGroupHolder",
            "Prefabs/Rummy/RummySingleCard",
            "Prefabs/Rummy/DealsRummyTournamentResultPopup",
            "Prefabs/Rummy/DealsRummyTournamentLostPopup",
        } },
        { GameAssetCategory.k_ePokerAssets, new string[] {
            "Prefabs/Poker/PokerStakeButton",
        } },
    };

    /// <summary>
    /// Shared by all categories and by GetLoadedGameObject, so a path that is already cached is
    /// never loaded twice.
    /// </summary>
    private readonly Dictionary<string, GameObject> loadedObjects = new Dictionary<string, GameObject>();
    private readonly HashSet<GameAssetCategory> loadedCategories = new HashSet<GameAssetCategory>();

    /// <summary>How many categories are loading now.</summary>
    private int loadsRunning;

    public static GameLoader Instance
    {
        get
        {
            return instance;
        }
    }

    public bool HasCommonAssetsLoaded
    {
        get
        {
            return loadedCategories.Contains(GameAssetCategory.k_eCommonAssets);
        }
    }

    public bool isLoading
    {
        get
        {
            return loadsRunning > 0;
        }
    }

    public void initialize(Action<AssetBundleManifest> onInitialized)
    {
        // No bundles exist, so the callback only gets a new empty manifest one frame later.
        BaseController.Instance.StartCoroutine(initializeNextFrame(onInitialized));
    }

    private IEnumerator initializeNextFrame(Action<AssetBundleManifest> onInitialized)
    {
        yield return null;
        onInitialized(new AssetBundleManifest());
    }

    public void loadAssetsAsync(GameAssetCategory category, Action<ProgressActionType, float> progress, Action<GameAssetCategory, LoadStatus> onComplete = null)
    {
        BaseController.Instance.StartCoroutine(loadAssets(category, progress, onComplete));
    }

    private IEnumerator loadAssets(GameAssetCategory category, Action<ProgressActionType, float> progress, Action<GameAssetCategory, LoadStatus> onComplete)
    {
        // Counted rather than flagged, so that isLoading stays true while any of several
        // overlapping loads is still running.
        loadsRunning++;
        string[] paths = assetPaths[category];
        for (int i = 0; i < paths.Length; i++)
        {
            // Yielding before each item spreads the work over frames: a category of four paths
            // takes four frames.
            yield return null;
            if (!loadedObjects.ContainsKey(paths[i]))
            {
                // Resources.Load gives null for a path it cannot find, and that null is cached
                // like any prefab.
                loadedObjects[paths[i]] = Resources.Load<GameObject>(paths[i]);
            }
            if (progress != null)
            {
                // Fraction done after this item: with four paths it reports 0.25, 0.5, 0.75 and 1.
                progress(ProgressActionType.k_eLoading, (i + 1f) / paths.Length);
            }
        }
        // Added only after every path has loaded, so HasCommonAssetsLoaded and the early return in
        // loadGameAssetsAsync only ever see whole categories.
        loadedCategories.Add(category);
        if (onComplete != null)
        {
            onComplete(category, LoadStatus.k_eLoaded);
        }
        loadsRunning--;
    }

    /// <summary>Game ids 1, 2 and 3 (and the rummy variants) load their game's assets.</summary>
    public void loadGameAssetsAsync(short gameId, Action<GameAssetCategory, LoadStatus> onComplete)
    {
        GameAssetCategory category;
        // Any id other than teen patti or poker, including the rummy variants and unknown ids,
        // takes the rummy category.
        switch ((GameConstants.GameID)gameId)
        {
            case GameConstants.GameID.TEENPATTI:
                category = GameAssetCategory.k_eTeenpattiAssets;
                break;
            case GameConstants.GameID.POKER:
                category = GameAssetCategory.k_ePokerAssets;
                break;
            default:
                category = GameAssetCategory.k_eRummyAssets;
                break;
        }
        if (loadedCategories.Contains(category))
        {
            // An already loaded category calls back at once and synchronously, instead of after
            // some frames.
            onComplete(category, LoadStatus.k_eLoaded);
            return;
        }
        loadAssetsAsync(category, null, onComplete);
    }

    /// <summary>A loaded prefab by path; with fromResources it is loaded now when no category has it.</summary>
    public GameObject GetLoadedGameObject(string path, bool fromResources)
    {
        GameObject loaded;
        if (loadedObjects.TryGetValue(path, out loaded))
        {
            return loaded;
        }
        if (fromResources)
        {
            // The assignment's value is returned, so the freshly loaded object, or null, is both
            // cached and handed back.
            return loadedObjects[path] = Resources.Load<GameObject>(path);
        }
        ParentController.showLog("GameLoader : not loaded " + path);
        return null;
    }

    /// <summary>A prefab of any loaded category whose last path segment is name.</summary>
    public GameObject getLoadedGameObjectByName(string name)
    {
        // The first match in dictionary enumeration order is returned. The leading slash stops
        // "PopupScript" from matching a path ending in "SwitchPopupScript".
        foreach (KeyValuePair<string, GameObject> loaded in loadedObjects)
        {
            if (loaded.Key.EndsWith("/" + name))
            {
                return loaded.Value;
            }
        }
        return null;
    }

    public DownloadPrefStatus getDownloadPrefsStatus(GameAssetCategory category)
    {
        // Every category reports not attempted, since nothing is downloaded.
        return DownloadPrefStatus.k_eNotAttempted;
    }
}
