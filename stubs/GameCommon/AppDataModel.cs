// Stand-in for the game's app data: there is no app config here, so the default is returned.
namespace GameCommon
{
    public static class AppDataModel
    {
        public static string AppConfig_GetString(string key, string defaultValue)
        {
            return defaultValue;
        }
    }
}
