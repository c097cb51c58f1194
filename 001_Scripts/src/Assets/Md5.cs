using System.Text;

public class Md5 {

	// The MD5 of the string's UTF-8 bytes, as lowercase hex.
	public static string Md5Sum(string strToEncrypt) {
		byte[] hashBytes = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		string hashString = string.Empty;
		for (int i = 0; i < hashBytes.Length; i++) {
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return hashString;
	}
}
