namespace ObdeNix.Common.Base
{
    public enum APP_TYPE_ENUM
    {
        ALPR = 1
    }

    /// <summary>
    /// SUCCESS and C_OK both mean that the server answered 200 OK.
    /// </summary>
    public enum RESULT_ENUM
    {
        SUCCESS = 0,
        C_OK = SUCCESS,
        FAIL = 1
    }
}
