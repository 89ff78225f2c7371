// Stand-in for Unity's bridge to the phone's Java side (UnityEngine.AndroidJavaClass / AndroidJavaObject):
// there is no phone here. Every call is recorded in AndroidJavaObject.calls (cleared by Engine.Reset) as
// "class.method(args)" and answered with nothing: the default value, except that an object answer is a stand-in
// object of the class called, whose own calls are recorded the same way. Nothing ever calls back, so no purchase
// comes back paid.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		public static List<string> calls = new List<string>();

		protected string className;

		static AndroidJavaObject() {
			Engine.ResetHooks += calls.Clear;
		}

		internal AndroidJavaObject(string className) {
			this.className = className;
		}

		protected T answer<T>(string methodName, object[] args) {
			calls.Add(className + "." + methodName + "(" + string.Join(",", args) + ")");
			if(typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)new AndroidJavaObject(className);
			}
			return default(T);
		}

		public void Call(string methodName, params object[] args) {
			answer<object>(methodName, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return answer<T>(methodName, args);
		}
	}
}
