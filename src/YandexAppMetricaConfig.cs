/// <summary>
/// Delegate signature for handlers that take a YandexAppMetricaConfig instance.
/// </summary>
public delegate void ConfigUpdateHandler (YandexAppMetricaConfig config);
