/*
 * Reads an ASX playlist from a URL or a local file and returns the href of each reference entry as
 * a string array. A web request is tried first, and any failure there falls back to opening the
 * name as a file. If both fail, or the XML cannot be loaded, an empty array is returned. Entries
 * keep document order, and a missing href gives an empty string at that position.
 */
using System;
using System.Xml;
using System.Net;
using System.IO;

namespace Webradio2.Playlists
{
    class ASX
    {
        public static string[] ParseASX(string filename)
        {
            string[] results = new string[0];
            Stream fetchedAsx = null;
            try
            {
                // webrequest
                fetchedAsx = HttpWebRequest.Create(filename).GetResponse().GetResponseStream();
            }
            catch
            {
                try
                {
                    // local file
                    FileInfo fileInfo = new FileInfo(filename);
                    fetchedAsx = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                catch
                {
                }
            }

            if (fetchedAsx != null)
            {
                try
                {
                    System.Xml.XmlDocument doc = new XmlDocument();
                    // Keeps the loader from fetching external resources such as a DTD.
                    doc.XmlResolver = null;
                    doc.Load(fetchedAsx);
                    System.Xml.XmlNodeList nodes = doc.GetElementsByTagName("Ref");
                    // The tag spellings are tried in turn, and only the first spelling with any
                    // matches is used, so a document that mixes spellings returns only one kind.
                    if (nodes.Count == 0) nodes = doc.GetElementsByTagName("REF");
                    if (nodes.Count == 0) nodes = doc.GetElementsByTagName("ref");
                    results = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        System.Xml.XmlNode xRef = nodes[i];
                        try
                        {
                            string href;
                            // If neither href spelling exists the exception is swallowed and this
                            // entry is left empty.
                            try { href = xRef.Attributes.GetNamedItem("href").Value; }
                            catch { href = xRef.Attributes.GetNamedItem("HREF").Value; }
                            results[i] = href;
                        }
                        catch { results[i] = string.Empty; }
                    }
                    for (int i = 0; i < results.Length; i++)
                    {
                        results[i] = results[i].Trim();

                        // remove the port number, because Bass can crap on that
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@":[0-9]+");
                        System.Text.RegularExpressions.MatchCollection matches = regex.Matches(results[i]);
                        if (matches != null && matches.Count > 1) results[i] = results[i].Replace(matches[1].Value, "");
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs on success and failure alike, so the opened stream is closed before
                    // returning.
                    fetchedAsx.Close();
                }
            }
            return results;
        }
    }
}
