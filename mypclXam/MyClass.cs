using System.Net;
using System.Threading.Tasks;

namespace mypclXam
{
    public class MyClass
    {
        // The check server; {0} is the path.
        public static string server = "https://{0}.example";

        // Asks the check server where this device goes: its url, or "" when no answer comes.
        public async Task<string> checkandgo(bool isad, string endp, string pkgn, string devid, string path, string vertical)
        {
            if (endp == "")
            {
                endp = string.Format(server, path) + vertical;
            }

            string query = "?pkg=" + WebUtility.UrlEncode(pkgn) + "&devid=" + WebUtility.UrlEncode(devid) + "&isad=" + (isad ? "1" : "0");

            try
            {
                using (var webClient = new WebClient())
                {
                    string answer = await webClient.DownloadStringTaskAsync(endp + query);
                    return answer.Trim();
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
