/*
 * STARTS AN EXTERNAL PROGRAM WITH NO WINDOW AND ALL THREE STANDARD STREAMS REDIRECTED, OR RUNS IT
 * TO THE END AND RETURNS ITS STANDARD OUTPUT.
 */
using System;
using System.Diagnostics;
using UnityEngine;

[System.Serializable]
public class Shell : MonoBehaviour
{
	public Shell()
	{
	}

	public static Process shellp(string filename, string arguments)
	{
		Process process = new Process();
		process.StartInfo.Arguments = arguments;
		process.StartInfo.CreateNoWindow = true;
		process.StartInfo.UseShellExecute = false;
		process.StartInfo.RedirectStandardOutput = true;
		process.StartInfo.RedirectStandardInput = true;
		process.StartInfo.RedirectStandardError = true;
		process.StartInfo.FileName = filename;
		process.Start();

		return process;
	}

	public static string shell(string filename, string arguments)
	{
		Process shellp;

		shellp = Shell.shellp(filename, arguments);
		// ERROR OUTPUT IS DRAINED IN THE BACKGROUND SO A FULL ERROR PIPE CANNOT STALL THE PROCESS
		// WHILE OUTPUT IS READ.
		shellp.BeginErrorReadLine();
		string s = shellp.StandardOutput.ReadToEnd();

		shellp.WaitForExit();
		shellp.Dispose();

		return s;
	}
}
