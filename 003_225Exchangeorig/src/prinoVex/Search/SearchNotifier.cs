/*
 * Feeds search results to the user interface from a background thread. Producers call StorePSTList
 * or AddSearchResult, which add to a shared queue under Locker and signal a static auto-reset
 * event. The worker started by the constructor then wakes and drains the queue. For every file in
 * each HostSearchResult it raises evntUpdateFile with the host, name, size text and path, so
 * handlers run on that worker thread, not on the caller's.
 */
#region

using System;
using System.Threading;
using System.Collections;

#endregion

namespace PrinoVex
{
    internal class SearchNotifier
    {
        private Queue m_queueList;
        private ArrayList m_listFiles;
        /// <summary>
        /// Static, so every SearchNotifier instance signals and waits on the same event. As an
        /// auto-reset event, several Set calls made before the worker wakes release it only once;
        /// that is enough because the worker empties the whole queue each time it wakes.
        /// </summary>
        private static EventWaitHandle eventHandle = new AutoResetEvent(false);
        /// <summary>
        /// Locker guards the queue between producers and the worker; LockUI is held by the worker
        /// while it drains the queue and raises events.
        /// </summary>
        private object Locker;
        private object LockUI;

        public event UpdateFile evntUpdateFile;

        public SearchNotifier()
        {
            ExceptionLogger.ConfigureLogFile();
            m_queueList = new Queue();
            m_listFiles = new ArrayList();
            Locker = new object();
            LockUI = new object();

            Thread tdUpdateFileUI = new Thread(UpdateUI);
            tdUpdateFileUI.IsBackground = true;
            tdUpdateFileUI.Start();
            // Signalling at start lets the worker's first wait return at once; with an empty queue
            // it simply loops back to waiting.
            eventHandle.Set();
        }

        public void StorePSTList(ArrayList p_filelist)
        {
            string tmpFileName = null;
            lock (Locker)
            {
                try
                {
                    for (int i = 0; i < p_filelist.Count; i++)
                    {
                        try
                        {
                            tmpFileName = p_filelist[i].ToString();
                            m_listFiles.Add(tmpFileName.ToString());
                            // A name already waiting in the queue is not queued twice, although
                            // m_listFiles records every name, duplicates included.
                            if (!m_queueList.Contains(tmpFileName))
                            {
                                m_queueList.Enqueue(tmpFileName);
                                eventHandle.Set();
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("SearchNotifier", "StorePSTList", ex); 
                        }
                    }
                }
                catch(Exception ex)
                {
                    ExceptionLogger.LogError("SearchNotifier", "StorePSTList", ex); 
                }
            }
        }

        private void UpdateUI()
        {
            try
            {
                // The worker sleeps here until a producer signals, then drains every queued item
                // before it waits again.
                while (eventHandle.WaitOne())
                {
                    lock (LockUI)
                    {
                        while (m_queueList.Count != 0)
                        {
                            if (m_queueList.Count != 0)
                            {
                                object dequeItem;
                                lock (Locker)
                                {
                                    dequeItem = m_queueList.Dequeue();
                                }
                                // a stored file list queues plain file names, not search results
                                HostSearchResult hcsResult = dequeItem as HostSearchResult;
                                if (hcsResult == null)
                                {
                                    continue;
                                }
                                string HostName = hcsResult.Hostname;
                                ArrayList fileList = hcsResult.fileList;
                                for (int i = 0; i < fileList.Count; i++)
                                {
                                    // Each file is handled in its own try, so an entry that is not
                                    // a FileDetails is logged and the rest of the list is still
                                    // reported.
                                    try
                                    {
                                        FileDetails fe = (FileDetails) fileList[i];
                                        string fileName = fe.Filename;
                                        string filePath = fe.FilePath;
                                        int fileSize = fe.Filesize;
                                        string fileSz = null;
                                        // fileSize/1024 is integer division done before the float
                                        // conversion, so 2047 bytes shows as 1 KB, and anything
                                        // below 1024 gives 0, which is displayed as 1 KB rather
                                        // than 0 KB.
                                        float fileSizeConversion = fileSize/1024;
                                        if (fileSizeConversion == 0)
                                        {
                                            fileSz = "1 KB";
                                        }
                                        else
                                        {
                                            fileSz = fileSizeConversion.ToString() + " KB";
                                        }
                                        if (evntUpdateFile != null)
                                        {
                                            evntUpdateFile(HostName, fileName, fileSz, filePath);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionLogger.LogError("SearchNotifier", "UpdateUI", ex);
                                    }
                                }
                            }
                        }

                    }
                }
            eventHandle.Reset();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchNotifier", "UpdateUI", ex); 
            }
        }


        internal void AddSearchResult(ref HostSearchResult searchResult)
        {
            lock (Locker)
            {
                try
                {
                    // Unlike StorePSTList, results are queued without a duplicate check, so a
                    // result added twice is reported twice.
                    m_queueList.Enqueue(searchResult);
                    eventHandle.Set();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogError("SearchNotifier", "AddSearchResult", ex); 
                }
            }
        }

        /// <summary>
        /// Handler signature for evntUpdateFile: the host name, the file name, the size already
        /// formatted as text, and the file path.
        /// </summary>
        public delegate void UpdateFile(string HostName,string filename,string filesize,string filepath);
    }
}
