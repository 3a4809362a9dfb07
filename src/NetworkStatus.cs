/// <summary>
/// Connectivity value in NetworkCheck.status; the default is NotIdentified.
/// </summary>
public enum NetworkStatus
{
    NotIdentified,
    Available,
    NotAvailable
}
