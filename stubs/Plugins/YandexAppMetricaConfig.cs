// Stand-in for the AppMetrica plugin's config type that the delegate in src/YandexAppMetricaConfig.cs names.
public class YandexAppMetricaConfig
{
}
