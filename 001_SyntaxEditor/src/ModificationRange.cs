/*
 * A value type holding a start offset and length that is shifted and resized as document edits
 * arrive, so the span it marks stays aligned with the text. ApplyModification handles the deletion
 * part of a modification before its insertion part, so a replace first shrinks the range and then
 * grows it. The pair (-1, -1) marks a cleared range; ApplyModification leaves such a range
 * unchanged.
 */
using System;
using QuaneniaSoftware.SyntaxEditor;

internal struct ModificationRange
{
	#region Fields

	private int _start;
	private int _length;

	#endregion

	#region Index

	public int Start { get { return _start; } set { _start = value; } }
	public int Length { get { return _length; } set { _length = value; } }

	#endregion

	#region ModificationRange - Shared Operations

	public static ModificationRange Empty { get { return new ModificationRange(-1, -1); } }

	#endregion

	#region ModificationRange - Construction

	public ModificationRange(
		int start, 
		int length)
	{
		_start = start;
		_length = length;
	}

	#endregion

	#region Containment Functions
	public bool Contains(int offset)
	{
		// The end is exclusive: range (5, 3) contains offsets 5 to 7.
		return ((offset >= _start) && (offset < _start + _length));
	}

	public bool ContainsInclusive(int offset)
	{
		// Also accepts the end offset, e.g. 8 for range (5, 3).
		return ((offset >= _start) && (offset <= _start + _length));
	}
	
	#endregion
		
	#region Modification Functions

	/// <summary>
	/// minimalChange treats an edit that touches a boundary as inside the range, so text inserted
	/// right at the end or start grows the range instead of staying outside it.
	/// </summary>
	internal void ApplyModification(DocumentModification modification, bool minimalChange)
	{
		if (this.IsEmpty)
			return;
		
		int offset = modification.StartOffset;
		if (offset >= _start + _length + (minimalChange ? 1 : 0))
			return;
			
		if (modification.HasFlag(DocumentModificationFlags.Delete)) 
		{
			int length = modification.DeletedText.Length;
			// Example: range (10, 5) with 3 characters deleted at offset 2 gives 2 + 3 <= 10, so
			// the start becomes 7.
			if (offset + length <= _start - (minimalChange ? 1 : 0))
			{
					// Update the start because the modification occurred before this range
				_start -= length;
			}
			else if (offset >= (_start + _length + (minimalChange ? 1 : 0)))
			{
					// Do nothing because the modification occurred after this range
			}
			else 
			{
					// The modification occurred at this range
				if (offset <= _start) 
				{
					if ((offset + length) >= _start + _length) 
					{
						// Deleting exactly the range keeps it as a zero-length range at its start
						// instead of clearing it.
						if (minimalChange && offset == _start && length == _length)
						{
							_length = 0;
						}
						else
						{
							// Clear this range since the modification was a large delete
							_start = -1;
							_length = -1;
							// Returning here skips the insert step, so the cleared range keeps its
							// sentinel values.
							return;
						}
					}
					else
					{
						// Update the start and length since it starts before this range
						_length -= (offset + length) - _start; 
						// Example: range (10, 5) with 4 characters deleted at offset 8 loses 2
						// characters, giving range (8, 3).
						_start = offset;
					}
				}
				else if ((offset + length) >= (_start + _length + (minimalChange ? 1 : 0)))
				{
					// Update the length
					_length -= (_start + _length) - offset;
				}
				else
				{
					// Update the length
					_length -= length;
				}
			}
		}
		
		if (modification.HasFlag(DocumentModificationFlags.Insert)) 
		{
			int length = modification.InsertedText.Length;
			if (offset <= _start - (minimalChange ? 1 : 0))
			{
					// Update the start because the modification occurred before this range
				_start += length;
			}
			else
			{
					// Update the length
				_length += length;
			}
		}
	}
	
	#endregion

	#region Object Overrides

	public override bool Equals(object obj)
	{
		if (obj == null) return false;
		if (obj is ModificationRange) 
		{
			ModificationRange range = (ModificationRange)obj;
			if (_start	== range._start)
			{
				return _length	== range._length;
			}
		}
		return false;
	}

	public override string ToString()
	{
		return "Start = " + _start.ToString() + ", Length = " + _length.ToString();
	}

	public override int GetHashCode()
	{
		return _start.GetHashCode() + _length.GetHashCode();
	}
	
	public bool IsEmpty
	{
		get { return ((_start == -1) && (_length == -1)); }
	}

	#endregion
	
	#region Operator Overloads

	public static bool operator ==(ModificationRange left, ModificationRange right)
	{
		return (left.Equals(right));
	}
	
	public static bool operator !=(ModificationRange left, ModificationRange right)
	{
		return !(left == right);
	}	
	
	#endregion
}
