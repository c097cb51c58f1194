public partial class GUIAbout {

	// The key code of a licence: product is "Skript", "Subscription" or "PayPerPlay".
	public static string generatePassword(string email, string product) {
		return Md5.Md5Sum(email + product + "KEY_SALT");
	}
}
