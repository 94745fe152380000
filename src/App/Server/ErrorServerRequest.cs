using System.Collections.Generic;

namespace App.Server
{
    /// <summary>
    /// Sends the game's error reports to its server (POST GAME_SERVER_URL + "Log"). A report that
    /// cannot be sent is dropped, without logging, so that it does not report itself again.
    /// </summary>
    public static class ErrorServerRequest
    {
        public static void Log(string log)
        {
            ServerRequest.Post("Log", new Dictionary<string, object> { { "log", log } })
                .ContinueWith(t => t.Exception);
        }
    }
}
