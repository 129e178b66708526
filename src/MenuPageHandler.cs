// The menu scene's script; only its share flag is used here.
public class MenuPageHandler
{
	public static bool IntrainUnlockShare;
}
