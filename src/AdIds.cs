/// <summary>
/// Ad and store identifiers; placeholders until the real ones are filled in.
/// </summary>
public class AdIds
{
    public static string HeyZap = "HEYZAP_ID_PLACEHOLDER";

    public static string PackageName = "PACKAGE_NAME_PLACEHOLDER";
}
