/*
 * Returns the physical address of the first network interface whose address string has at least 12
 * characters, formatted as six dash-separated pairs when it has exactly 12. Returns an empty
 * string when no interface qualifies.
 */
using UnityEngine;
using System.Net.NetworkInformation;

public class MacFinder {
	public MacFinder () {}

	public static string GetMacAddress () {
		string macAddr = string.Empty;
		
		NetworkInterface[] sMacAddr = NetworkInterface.GetAllNetworkInterfaces();

		foreach (NetworkInterface adapter in sMacAddr){
			string curMacAddr = adapter.GetPhysicalAddress().ToString();
			if (!string.IsNullOrEmpty(curMacAddr) && curMacAddr.Length >= 12) {
				macAddr = curMacAddr;
				break;
			}
		}

		// Longer address strings are returned unchanged, without dashes.
		if (macAddr.Length == 12) {
			string macFinished = string.Empty;
			macFinished = macAddr.Substring(0, 2) + "-" +
				macAddr.Substring(2, 2) + "-" +
					macAddr.Substring(4, 2) + "-" +
					macAddr.Substring(6, 2) + "-" +
					macAddr.Substring(8, 2) + "-" +
					macAddr.Substring(10, 2);
			macAddr = macFinished;
		}
		
		return macAddr;
	}
}
