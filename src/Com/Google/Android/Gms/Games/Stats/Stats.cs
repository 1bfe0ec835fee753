/*
 * Declares a stats service whose loadPlayerStats returns a pending result for a client, and a
 * result type that exposes player stats.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats
    {
       PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }


    public interface Stats_LoadPlayerStatsResult:Result {
        PlayerStats getPlayerStats();    
    }
}
