// Stand-ins, not the real thing: Unity's ad service (UnityEngine.Advertisements: no ad network here, every show fails at once),
// Standard Assets' blur (it only holds blurSize), and the UnityScript and Boo runtimes' parts that the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static void Show (ShowOptions options) { options.resultCallback?.Invoke(ShowResult.Failed); }
	}
}

namespace UnityStandardAssets.ImageEffects {

	public class BlurOptimized : UnityEngine.MonoBehaviour {
		public float blurSize = 3;
	}
}

namespace UnityScript.Lang {

	public class Array {
		List<object> items;
		public Array (int capacity) { items = new List<object>(capacity); }
		public void Push (object value) { items.Add(value); }
		// A typed array of the items.
		public System.Array ToBuiltin (Type type) {
			System.Array a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
	}
}

namespace Boo.Lang {
	// Nothing of Boo's runtime is called: the namespace only has to exist for the scripts' using lines.
	internal static class Namespace { }
}
