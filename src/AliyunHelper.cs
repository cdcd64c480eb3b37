/*
 * Wraps an OSS client in a lazily created singleton that uploads local files and downloads objects
 * to local paths. Init must run first, because it builds the client and the wait handle that both
 * transfers use. Each transfer reports through a one-element string array. The storage callback
 * writes the ETag, or null on failure, and TryCallback polls that slot every half second until it
 * leaves the empty-string state. Downloads wait in a queue capped at ten entries, and only one
 * runs at a time. When one finishes, the most recently queued entry starts next.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Aliyun.OSS;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AliyunHelper {
    public delegate void EtagCallback(string eTag);
    private OssClient client;
    /// <summary>
    /// Blocks the uploading thread until the upload callback signals it, so the using block cannot
    /// dispose the file stream while the upload still reads from it.
    /// </summary>
    private AutoResetEvent _event;

    private static AliyunHelper instance;
    public static AliyunHelper Instance {
        get {
            if (instance == null) {
                instance = new AliyunHelper();
            }

            return instance;
        }
    }

    private class DownItem {
        public string fileToDownload;
        public EtagCallback etagCallback;
        public int w;
        public int h;
    }

    private List<DownItem> downNow;

    public AliyunHelper() {
        downNow = new List<DownItem>();
    }

    public void Init() {
        Debug.Log("初始化阿里云存储");
        client = new OssClient("http://" + GameConfig.AliYun_endpoint, GameConfig.AliYun_Key, GameConfig.AliYun_Psw);
        _event = new AutoResetEvent(false);
    }

    public void AsyncPutObject(string filePath, EtagCallback etagCallback) {
        // The array gives the callback and the poller a shared slot. String.Empty means the result
        // is pending, so etagCallback receives null when the upload fails.
        string[] eTag = new string[] { string.Empty };
        if (etagCallback != null) {
            TryCallback(eTag, etagCallback);
        }

        try {
            using (var fs = File.Open(filePath, FileMode.Open)) {
                Debug.Log("AsyncPutObject2   " + fs);
                var metadata = new ObjectMetadata();
                metadata.CacheControl = "No-Cache";
                metadata.ContentType = "png";
                client.BeginPutObject(GameConfig.AliYun_Bucket, Path.GetFileName(filePath), fs, metadata, (ar) => {
                    try {
                        var result = client.EndPutObject(ar);
                        eTag[0] = result.ETag;
                    }
                    catch (Exception e) {
                        eTag[0] = null;
                        Debug.LogException(e);
                    }
                    finally {
                        _event.Set();
                    }
                }, null);

                _event.WaitOne();
            }
        }
        catch (Exception e) {
            eTag[0] = null;
            Debug.LogException(e);
        }
    }

    public void AsyncGetObject(string fileToDownload, EtagCallback etagCallback, int w=0, int h= 0) {
        // A repeat request for a path already queued merges its callback into the existing entry
        // instead of starting a second download. Removing the delegate before adding it keeps the
        // same delegate from being registered twice.
        var it = downNow.Find(i => i.fileToDownload == fileToDownload);
        if (it == null) {
            it = new DownItem();
            it.fileToDownload = fileToDownload;
            it.etagCallback = etagCallback;
            it.w = w;
            it.h = h;
            downNow.Add(it);
            // Dropping index 0 removes the oldest entry. If that entry had not started, it is
            // never downloaded.
            if (downNow.Count > 10) {
                downNow.RemoveAt(0);
            }
        } else {
            if (it.etagCallback == null) {
                it.etagCallback = etagCallback;
            } else {
                it.etagCallback -= etagCallback;
                it.etagCallback += etagCallback;
            }
        }
        // While another download is running, this call returns at once and leaves the item queued.
        // The item starts from the completion handler of the running download.
        AsyncGetObject(it);
    }
    private bool onDownload;
    private void AsyncGetObject(DownItem it) {
        if (onDownload == true) {
            return;
        }
        var fileToDownload = it.fileToDownload;
        var etagCallback = it.etagCallback;
        var w = it.w;
        var h = it.h;
        onDownload = true;

        string[] eTag = new string[] { string.Empty };
        // Reads it.etagCallback when the download completes, so callbacks merged into the item
        // after it started are still invoked. A null result advances the queue but notifies no
        // one.
        TryCallback(eTag, e => {
            onDownload = false;
            downNow.Remove(it);
            if (downNow.Count > 0) {
                AsyncGetObject(downNow[downNow.Count-1]);
            }
                
            if (e != null && it.etagCallback != null) {
                try {
                    it.etagCallback(e);
                }
                catch (Exception ex) {
                    Debug.LogException(ex);
                }

            }
        });

        try {
            var dir = Path.GetDirectoryName(fileToDownload);
            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }

            var request = new GetObjectRequest(GameConfig.AliYun_Bucket, Path.GetFileName(fileToDownload));
            // For example, w=64 and h=32 ask the server for a 64x32 resize and save to
            // "<path>_64_32". The reported value is then "<name>_64_32#<etag>".
            if (w > 0 && h > 0) {
                request.Process = string.Format("image/resize,m_fixed,w_{0},h_{1}", w,h);
                fileToDownload = fileToDownload + "_" + w + "_" + h;
            }
            client.BeginGetObject(request, (ar) => {
                    try {

                        var ossObject = client.EndGetObject(ar);
                        using (var stream = ossObject.Content) {
                            using (FileStream fs = File.Open(fileToDownload, FileMode.Create)) {
                                int bufferSize = 4096;
                                byte[] buffer = new byte[bufferSize];
                                // The loop ends once Read returns 0. That final pass writes zero
                                // bytes.
                                do {
                                    bufferSize = stream.Read(buffer, 0, bufferSize);
                                    fs.Write(buffer, 0, bufferSize);
                                }
                                while (bufferSize != 0);
                            }
                        }
                        eTag[0] = Path.GetFileName(fileToDownload) + "#" + ossObject.Metadata.ETag;
                    }
                    catch (Exception e) {
                        eTag[0] = null;
                        Debug.LogException(e);
                    }
            }, null);
        }
        catch (Exception) {
            // Setting null here, when the request fails before it starts, still lets the poller
            // fire the completion handler. This clears onDownload and lets the queue advance.
            eTag[0] = null;
        }
    }

    private void TryCallback(string[] eTag, EtagCallback etagCallback) {
        // Each check that still finds string.Empty schedules another check in 0.5 seconds, with no
        // limit on the number of retries.
        vp_Timer.In(0.5f, () => {
            if (eTag[0] != string.Empty) {
                etagCallback(eTag[0]);
            }
            else {
                TryCallback(eTag, etagCallback);
            }
        });
    }
}
