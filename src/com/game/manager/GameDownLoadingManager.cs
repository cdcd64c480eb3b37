/*
 * DownLoad is polled: on one call it opens a WWW request for the url at index, and on a later
 * call, once that request is done, it counts an error if any, disposes it and moves index on. Only
 * one request is open at a time, and finishing is judged against totalCount, which must not exceed
 * the number of urls or urls[index] throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Downloads the game's extra resource files one by one while the download gift panel drives it
    /// (DownLoad each frame); the player can pause (clickStop) and go on.
    /// </summary>
    public class GameDownLoadingManager
    {
        public static GameDownLoadingManager instance = new GameDownLoadingManager();

        public bool clickStop;
        public int totalCount;
        private List<string> urls = new List<string>();
        private int index;
        private int errorCount;
        private bool downloading;
        private WWW www;

        public bool IsDownloading()
        {
            // False before StartDownload, after StopDownload, and once every url has been tried.
            return downloading && !GetDownloadFinish();
        }

        public void StartDownload()
        {
            clickStop = false;
            downloading = true;
        }

        public void StopDownload()
        {
            clickStop = true;
            downloading = false;
        }

        public string GetCurrentItemUrl()
        {
            return index < urls.Count ? urls[index] : string.Empty;
        }

        public bool GetDownloadFinish()
        {
            return index >= totalCount;
        }

        public int DownCount()
        {
            // Tried minus failed: with index 5 and errorCount 2, 3 files came down.
            return index - errorCount;
        }

        public int ErrorCount()
        {
            return errorCount;
        }

        public void DownLoad()
        {
            // A stop between calls leaves any open request alive; the next DownLoad after
            // StartDownload picks it up again.
            if (!downloading || GetDownloadFinish())
                return;
            if (www == null)
            {
                www = new WWW(urls[index]);
            }
            else if (www.isDone)
            {
                // A failed file is still skipped past and counted as tried, never retried.
                if (!string.IsNullOrEmpty(www.error))
                    errorCount++;
                www.Dispose();
                www = null;
                index++;
            }
        }
    }
}
