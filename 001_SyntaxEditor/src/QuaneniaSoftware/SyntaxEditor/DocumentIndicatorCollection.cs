using System;
using System.Collections;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
public class DocumentIndicatorCollection : ReadOnlyCollectionBase
	{
		private Document document;

		private bool insertionAtLineEnd;

		private IndicatorCollection pendingIndicators;

		internal DocumentIndicatorCollection(Document doc)
		{
			this.document = doc;
		}

		internal void AdjustForDocumentModification(DocumentModificationEventArgs docModEventArgs)
		{
			if (docModEventArgs.Modification.HasFlag(DocumentModificationFlags.Delete))
			{
				int offsetOfValueToDelete = docModEventArgs.Modification.StartOffset;
				int lengthOfValueToDelete = docModEventArgs.Modification.DeletedText.Length;
				if (this.pendingIndicators != null)
				{
					foreach (SpanIndicator spanIndicator in this.pendingIndicators)
					{
						if (offsetOfValueToDelete + lengthOfValueToDelete <= spanIndicator.Offset - (spanIndicator.ExpandOnBoundaries ? 1 : 0))
						{
							spanIndicator.Resize(spanIndicator.Offset - lengthOfValueToDelete, spanIndicator.Length);
						}
						else
						{
							if (offsetOfValueToDelete < spanIndicator.Offset + spanIndicator.Length + (spanIndicator.ExpandOnBoundaries ? 1 : 0))
							{
								if (offsetOfValueToDelete <= spanIndicator.Offset)
								{
									if (offsetOfValueToDelete + lengthOfValueToDelete >= spanIndicator.Offset + spanIndicator.Length)
									{
										if (spanIndicator.ExpandOnBoundaries && offsetOfValueToDelete == spanIndicator.Offset && lengthOfValueToDelete == spanIndicator.Length)
										{
											spanIndicator.Resize(spanIndicator.Offset, 0);
										}
										else
										{
											this.Remove(spanIndicator);
										}
									}
									else
									{
										spanIndicator.Resize(offsetOfValueToDelete, spanIndicator.Length - (offsetOfValueToDelete + lengthOfValueToDelete - spanIndicator.Offset));
									}
								}
								else
								{
									if (offsetOfValueToDelete + lengthOfValueToDelete >= spanIndicator.Offset + spanIndicator.Length + (spanIndicator.ExpandOnBoundaries ? 1 : 0))
									{
										spanIndicator.Resize(spanIndicator.Offset, spanIndicator.Length - (spanIndicator.Offset + spanIndicator.Length - offsetOfValueToDelete));
									}
									else
									{
										spanIndicator.Resize(spanIndicator.Offset, spanIndicator.Length - lengthOfValueToDelete);
									}
								}
							}
						}
					}
				}
			}
			if (docModEventArgs.Modification.HasFlag(DocumentModificationFlags.Insert))
			{
				int offsetOfInsertion = docModEventArgs.Modification.StartOffset;
				int lengthOfInsertion = docModEventArgs.Modification.InsertedText.Length;
				if (!this.insertionAtLineEnd)
				{
					DocumentLine documentLine = docModEventArgs.Document.Lines[docModEventArgs.Modification.StartLineIndex];
					if (documentLine.Indicators.HasLineIndicators)
					{
						DocumentLine documentLineNew = docModEventArgs.Document.Lines[docModEventArgs.Modification.InsertionEndLineIndex];
						int i = documentLine.Indicators.Count - 1;
						while (i >= 0)
						{
							if (documentLine.Indicators[i] is LineIndicator)
							{
								LineIndicator lineIndicator = (LineIndicator)documentLine.Indicators[i];
								if (!documentLineNew.Indicators.Contains(lineIndicator.Name))
								{
									lineIndicator.MoveToLine(documentLineNew);
								}
							}
							i--;
						}
					}
				}
				if (this.pendingIndicators != null)
				{
					foreach (SpanIndicator spanIndicator in this.pendingIndicators)
					{
						if (spanIndicator.IsBound)
						{
							spanIndicator.RemoveFromLines();
							if (offsetOfInsertion > spanIndicator.Offset - (spanIndicator.ExpandOnBoundaries ? 1 : 0))
							{
								spanIndicator.Resize(spanIndicator.Offset, spanIndicator.Length + lengthOfInsertion);
							}
							else
							{
								spanIndicator.Resize(spanIndicator.Offset + lengthOfInsertion, spanIndicator.Length);
							}
						}
					}
				}
			}
			this.pendingIndicators = null;
		}

		internal void HandleTextReplacement(DocumentModificationEventArgs docModEventArgs)
		{
			if (docModEventArgs.Modification.HasFlag(DocumentModificationFlags.TextReplacement) && docModEventArgs.Document.Length > 0)
			{
				this.Clear();
				return;
			}
			int offset = docModEventArgs.Modification.StartOffset;
			if (docModEventArgs.Modification.HasFlag(DocumentModificationFlags.Delete) && docModEventArgs.Modification.StartLineIndex != docModEventArgs.Modification.DeletionEndLineIndex)
			{
				DocumentLine line = docModEventArgs.Document.Lines[docModEventArgs.Modification.StartLineIndex];
				DocumentLine documentLine = docModEventArgs.Document.Lines[docModEventArgs.Modification.DeletionEndLineIndex];
				for (int i = docModEventArgs.Modification.StartLineIndex + 1; i < docModEventArgs.Modification.DeletionEndLineIndex; i++)
				{
					docModEventArgs.Document.Lines[i].Indicators.RemoveLineIndicators();
				}
				if (documentLine.Indicators.HasLineIndicators)
				{
					int index = documentLine.Indicators.Count - 1;
					while (index >= 0)
					{
						if (documentLine.Indicators[index] is LineIndicator)
						{
							LineIndicator lineIndicator = (LineIndicator)documentLine.Indicators[index];
							if (!line.Indicators.Contains(lineIndicator.Name))
							{
								lineIndicator.MoveToLine(line);
							}
						}
						index--;
					}
				}
				if (line.BackColor == Color.Empty && documentLine.BackColor != Color.Empty)
				{
					line.BackColor = documentLine.BackColor;
				}
			}
			if (docModEventArgs.Modification.HasFlag(DocumentModificationFlags.Insert))
			{
				this.insertionAtLineEnd = docModEventArgs.Document.Lines[docModEventArgs.Modification.StartLineIndex].IsEndOfLine(offset);
			}
			if (docModEventArgs.Modification.HasFlag(DocumentModificationFlags.Delete) || docModEventArgs.Modification.HasFlag(DocumentModificationFlags.Insert))
			{
				this.pendingIndicators = new IndicatorCollection(null);
				foreach (Indicator indicator in this)
				{
					if (indicator is SpanIndicator)
					{
						SpanIndicator spanIndicator = (SpanIndicator)indicator;
						if (offset < spanIndicator.Offset + spanIndicator.Length + (spanIndicator.ExpandOnBoundaries ? 1 : 0))
						{
							spanIndicator.RemoveFromLines();
							this.pendingIndicators.InsertSorted(spanIndicator);
						}
					}
				}
			}
		}

		public LineIndicator Add(LineIndicator indicator, int lineIndex)
		{
			int index = this.document.Lines[lineIndex].Indicators.IndexOf(indicator.Name);
			if (index != -1)
			{
				return this.document.Lines[lineIndex].Indicators[index] as LineIndicator;
			}
			base.InnerList.Add(indicator);
			indicator.Bind(this.document.Lines[lineIndex]);
			this.document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
			return indicator;
		}

		public SpanIndicator Add(SpanIndicator indicator, int offset, int length)
		{
			int key = 3;
			if (offset < 0 || (length > 0 && offset >= this.document.Length) || (length == 0 && offset > this.document.Length))
			{
				throw new ArgumentOutOfRangeException(Module.DecryptString("", key) + indicator.Name + Module.DecryptString("", key));
			}
			if (length < 0 || (length == 0 && !indicator.AllowZeroLength))
			{
				throw new ArgumentOutOfRangeException(Module.DecryptString("", key) + indicator.Name + Module.DecryptString("", key));
			}
			if (offset + length > this.document.Length)
			{
				throw new ArgumentOutOfRangeException(Module.DecryptString("", key) + indicator.Name + Module.DecryptString("", key));
			}
			base.InnerList.Add(indicator);
			indicator.Bind(this.document, offset, length);
			this.document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
			return indicator;
		}

		public void Clear()
		{
			foreach (DocumentLine documentLine in this.document.Lines)
			{
				while (documentLine.Indicators.Count > 0)
				{
					this.Remove(documentLine.Indicators[0]);
				}
			}
			this.document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
		}

		public void Clear(string name)
		{
			foreach (DocumentLine documentLine in this.document.Lines)
			{
				for (int index = documentLine.Indicators.IndexOf(name); index != -1; index = documentLine.Indicators.IndexOf(name))
				{
					this.Remove(documentLine.Indicators[index]);
				}
			}
			this.document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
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

		public SpanIndicator[] GetSpanIndicatorsForOffset(int offset)
		{
			ArrayList arrayList = new ArrayList();
			int lineIndex = this.document.Lines.IndexOf(offset);
			DocumentLine documentLine = this.document.Lines[lineIndex];
			for (int i = 0; i < documentLine.Indicators.Count; i++)
			{
				Indicator indicator = documentLine.Indicators[i];
				if (indicator is SpanIndicator)
				{
					SpanIndicator spanIndicator = (SpanIndicator)indicator;
					QuaneniaSoftware.Drawing.Range range = spanIndicator.GetRange();
					if (range.Contains(offset) || (range.Min == offset && range.Max == offset))
					{
						arrayList.Add(spanIndicator);
					}
				}
			}
			if (arrayList.Count != 0)
			{
				return (SpanIndicator[])arrayList.ToArray(typeof(SpanIndicator));
			}
			return null;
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

		public void Remove(Indicator indicator)
		{
			if (indicator is LineIndicator)
			{
				((LineIndicator)indicator).Unbind();
			}
			else
			{
				if (indicator is SpanIndicator)
				{
					((SpanIndicator)indicator).Unbind();
				}
			}
			base.InnerList.Remove(indicator);
			this.document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
		}

		public Indicator this[int index]
		{
			get
			{
				return (Indicator)base.InnerList[index];
			}
		}
	}
}
