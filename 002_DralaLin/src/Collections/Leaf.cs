/*
 * Holds one named value together with a reference to its owning Branch; all three can be replaced
 * after construction, and none of them is checked for null.
 */
using System;

namespace DralaLin.Collections
{
	public class Leaf
	{
		String name = null;
		Object obj = null;
		Branch parent = null;

		public Leaf(Branch parent, String name, Object obj)
		{
			this.parent = parent;
			this.name = name;
			this.obj = obj;
		}

		public String Name
		{
			get
			{
				return name;
			}

			set
			{
				name = value;
			}
		}

		public Object Content
		{
			get
			{
				return obj;
			}

			set
			{
				obj = value;
			}
		}

		public Branch Parent
		{
			get
			{
				return parent;
			}

			set
			{
				parent = value;
			}
		}
	}
}
