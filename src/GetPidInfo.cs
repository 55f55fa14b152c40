/*
 * Keeps a fixed list of colon-separated PID:VID code strings, and a struct that holds one pair's
 * two parts as text.
 */
namespace Match
{
    internal class PidInfoList
    {        
        // PID, VID
        public string[] strCodeArrage = {
               "5402:3710"
               , "5403:3710"
               , "5404:3710"
               , "1002:484D"
               , "3410:3710"
        };
    }
    struct PidVidInfo
    {
        public string strPid;
        public string strVid;
    }
}
