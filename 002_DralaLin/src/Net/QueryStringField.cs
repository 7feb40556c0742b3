/*
 * Holds one mutable name/value pair that converts implicitly to its value string.
 */
namespace DralaLin.Net {
	public class QueryStringField {
		private string name;
		private string val;

		public QueryStringField() {
			this.name = "";
			this.val = "";
		}

		/// <summary>
		/// Leaves the value null, so converting such a field to string yields null.
		/// </summary>
		public QueryStringField(string name) {
			this.name = name;
		}

		public QueryStringField(string name, string val) {
			this.name = name;
			this.val = val;
		}

		public string Name {
			get {return name;}
			set {name = value;}
		}

		public string Value {
			get {return val;}
			set {val = value;}
		}

		public static implicit operator string(QueryStringField qsf) {
			return qsf.Value;
		}
	}
}
