// Stand-in for the Mobage SDK's API status enums and ServerEnvironment.
namespace Mobage
{
    public enum SimpleAPIStatus
    {
        SimpleAPIStatusOk,
        SimpleAPIStatusError
    }

    public enum CancelableAPIStatus
    {
        CancelableAPIStatusOK,
        CancelableAPIStatusCancel,
        CancelableAPIStatusError
    }

    public enum ServerEnvironment
    {
        Sandbox,
        Production
    }
}
