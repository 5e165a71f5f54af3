namespace Ixnovia.Application.ELODatevCommunicator
{
    /// <summary>
    /// Status eines Protokolleintrags (tabProtocol.Status) und eines ganzen Laufs
    /// </summary>
    internal enum ProtocolStatus
    {
        NONE = 0,
        StatusOk = 1,
        StatusError = 2,
        StatusOK_KK0 = 3,
        StatusError_KK0 = 4
    }
}
