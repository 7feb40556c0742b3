using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
public class IndicatorCollection : ReadOnlyCollectionBase
	{
		private bool hasLineIndicators;

		private bool hasSpanIndicators;

		private DocumentLine line;

		internal IndicatorCollection(DocumentLine line)
		{
			this.line = line;
		}

		internal int InsertSorted(Indicator indicator)
		{
			if (indicator is SpanIndicator)
			{
				this.hasSpanIndicators = true;
			}
			else
			{
				if (indicator is LineIndicator)
				{
					this.hasLineIndicators = true;
				}
			}
			for (int i = 0; i < base.InnerList.Count; i++)
			{
				if (this[i].DisplayPriority > indicator.DisplayPriority)
				{
					base.InnerList.Insert(i, indicator);
					return i;
				}
			}
			return base.InnerList.Add(indicator);
		}

		internal void ClearIndicators()
		{
			base.InnerList.Clear();
			this.hasLineIndicators = false;
			this.hasSpanIndicators = false;
		}

		internal bool HasLineIndicators
		{
			get
			{
				return this.hasLineIndicators;
			}
		}

		internal bool HasSpanIndicators
		{
			get
			{
				return this.hasSpanIndicators;
			}
		}

		internal DocumentLine Line
		{
			get
			{
				return this.line;
			}
		}

		internal void RemoveLineIndicators()
		{
			if (this.hasLineIndicators)
			{
				for (int i = base.Count - 1; i >= 0; i--)
				{
					if (this[i] is LineIndicator)
					{
						this.Line.Document.Indicators.Remove(this[i]);
					}
				}
			}
		}

		internal void RemoveAndRefreshFlags(Indicator indicator)
		{
			base.InnerList.Remove(indicator);
			this.hasLineIndicators = false;
			this.hasSpanIndicators = false;
			foreach (Indicator remainingIndicator in base.InnerList)
			{
				if (remainingIndicator is SpanIndicator)
				{
					this.hasSpanIndicators = true;
				}
				else
				{
					if (remainingIndicator is LineIndicator)
					{
						this.hasLineIndicators = true;
					}
				}
				if (this.hasSpanIndicators && this.hasLineIndicators)
				{
					return;
				}
			}
		}

		public void Clear()
		{
			for (int i = base.Count - 1; i >= 0; i--)
			{
				this.Line.Document.Indicators.Remove(this[i]);
			}
		}

		public void Clear(string name)
		{
			for (int i = base.Count - 1; i >= 0; i--)
			{
				if (this[i].Name == name)
				{
					this.Line.Document.Indicators.Remove(this[i]);
				}
			}
		}

		public bool Contains(Indicator item)
		{
			return base.InnerList.Contains(item);
		}

		public bool Contains(string name)
		{
			int index = this.IndexOf(name);
			return index != -1;
		}

		public int IndexOf(Indicator item)
		{
			return base.InnerList.IndexOf(item);
		}

		public int IndexOf(string name)
		{
			for (int i = 0; i < base.InnerList.Count; i++)
			{
				if (this[i].Name == name)
				{
					return i;
				}
			}
			return -1;
		}

		public bool LineHasAdornments
		{
			get
			{
				foreach (Indicator indicator in base.InnerList)
				{
					if (indicator.HasAdornments)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool LineHasGlyph
		{
			get
			{
				foreach (Indicator indicator in base.InnerList)
				{
					if (indicator is LineIndicator)
					{
						if (indicator.HasGlyph)
						{
							return true;
						}
					}
					else
					{
						if (indicator is SpanIndicator)
						{
							if (indicator.HasGlyph && ((SpanIndicator)indicator).ContainsLine(this.line))
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				return base.InnerList.SyncRoot;
			}
		}

		public Indicator this[int index]
		{
			get
			{
				return (Indicator)base.InnerList[index];
			}
		}

		public Indicator[] ToArray()
		{
			return (Indicator[])base.InnerList.ToArray(typeof(Indicator));
		}
	}
}
