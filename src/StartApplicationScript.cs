/*
 * Joins the hardware address of every network interface that reports one and skips empty
 * addresses; with no such interface the result is an empty string.
 */
using UnityEngine;
using System.Net.NetworkInformation;

public class StartApplicationScript : MonoBehaviour {

	#region Methods

	/// <summary>
	/// The machine's MAC addresses, each followed by ";".
	/// </summary>
	public static string GetStringNetworkInterfaces() {
		string tAddresses = string.Empty;
		foreach (NetworkInterface tInterface in NetworkInterface.GetAllNetworkInterfaces()) {
			string tAddress = tInterface.GetPhysicalAddress().ToString();
			if (tAddress.Length > 0) {
				tAddresses += tAddress + ";";
			}
		}
		return tAddresses;
	}

	#endregion
}
