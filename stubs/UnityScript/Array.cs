// Stand-in for UnityScript's Array (UnityScript.Lang.Array): only what src/ calls.
namespace UnityScript.Lang {
	public class Array : System.Collections.CollectionBase {
		public int length => Count;

		// As in UnityScript, setting past the end grows the array (filled with null) and reading past it gives null.
		public object this[int index] {
			get { return index >= 0 && index < Count ? InnerList[index] : null; }
			set {
				while (Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		// CollectionBase refuses null by default; UnityScript's Array holds nulls (empty slots).
		protected override void OnValidate(object value) { }

		public int Push(object value) {
			InnerList.Add(value);
			return Count;
		}
	}
}
