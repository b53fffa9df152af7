// Stand-in for the phone's installed-apps query: there is no phone here, so no app is installed.
public class CheckFacebookAppInstall
{
	public static bool checkPackageAppIsPresent(string packageName)
	{
		return false;
	}
}
