/*
 * Reads a PLS playlist from a URL or a local file and returns the URLs found in it. Fetching
 * follows the same order as the ASX reader: a web request first, a local file on any failure, and
 * an empty array if both fail. Content that does not begin with the [playlist] header also gives
 * an empty array, as does any read error.
 */
using System;
using System.Net;
using System.IO;
namespace Webradio2.Playlists
{
    public class PLS
    {
        public static string[] ParsePls(string filename)
        {
            string[] results = new string[0];
            Stream fetchedPls = null;
            try
            {
                // webrequest
                fetchedPls = HttpWebRequest.Create(filename).GetResponse().GetResponseStream();
            }
            catch
            {
                try
                {
                    // local file
                    FileInfo fileInfo = new FileInfo(filename);
                    fetchedPls = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                catch
                {
                }
            }

            if (fetchedPls != null)
            {
                try
                {
                    // Disposing the reader also closes the fetched stream.
                    using (StreamReader sr = new StreamReader(fetchedPls))
                    {
                        string content = sr.ReadToEnd();
                        // The header must be the very first text, so leading blank lines or spaces
                        // produce no results.
                        if (content.StartsWith("[playlist]"))
                        {
                            // a PLS is too hard to process, so let the regular expressions do the work
                            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[htpHTP]{4}://(.*)");
                            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(content);
                            results = new string[matches.Count];

                            for (int i = 0; i < matches.Count; i++)
                            {
                                results[i] = matches[i].Value.Trim();
                            }
                            for (int i = 0; i < results.Length; i++)
                            {
                                results[i] = results[i].Trim();

                                // remove the port number, because Bass can crap on that
                                System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@":[0-9]+");
                                System.Text.RegularExpressions.MatchCollection matches2 = regex2.Matches(results[i]);
                                // Same rule as the ASX reader: the second colon-and-digits run is
                                // removed only if a URL has at least two.
                                if (matches2 != null && matches2.Count > 1) results[i] = results[i].Replace(matches2[1].Value, "");

                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return results;
        }

    }
}
