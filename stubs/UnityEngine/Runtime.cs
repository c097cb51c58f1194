// Stand-in for the UnityScript and Boo runtime pieces that the scripts call (Unity ships them beside the engine).
using System.Collections;
using System.Diagnostics;
using System.Reflection;

namespace UnityScript.Lang {
	public class Array : CollectionBase {
		public int length {
			get { return Count; }
		}

		public object this[int index] {
			get { return List[index]; }
			set { List[index] = value; }
		}

		public void Add(object value) {
			List.Add(value);
		}
	}

	public static class UnityBuiltins {
		public static int parseInt(string value) {
			return int.Parse(value);
		}
	}

	public static class UnityRuntimeServices {
		// Calls the named method of target, chosen by the arguments' runtime types.
		public static object Invoke(object target, string name, object[] args, System.Type scriptBaseType) {
			return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, args);
		}
	}
}

namespace Boo.Lang {
	public static class Builtins {
		// Runs the program and returns what it writes on its standard output.
		public static string shell(string filename, string arguments) {
			ProcessStartInfo start = new ProcessStartInfo(filename, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process process = Process.Start(start)) {
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	}
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static bool EqualityOperator(object lhs, object rhs) {
			return object.Equals(lhs, rhs);
		}
	}
}
