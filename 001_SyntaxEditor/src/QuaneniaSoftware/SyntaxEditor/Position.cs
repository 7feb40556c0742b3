using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a line and character location in a <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" />.
	/// </summary>
	public struct Position
	{
		/// <summary>
		/// Gets or sets the zero-based character of a <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" />.
		/// </summary>
		/// <value>The zero-based character of a <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" />.</value>
		public int Character
		{
			get
			{
				return this.character;
			}
			set
			{
				this.character = value;
			}
		}

		/// <summary>
		/// Gets a value that represents the <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" /> style for an empty, or unassigned, position.
		/// </summary>
		/// <value>A value that represents the <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" /> style for an empty, or unassigned, position.</value>
		public static Position Empty
		{
			get
			{
				return new Position(-1, -1);
			}
		}

		/// <summary>
		/// Gets whether the structure is empty.
		/// </summary>
		/// <value>Whether the structure is empty.</value>
		public bool IsEmpty
		{
			get
			{
				if (this.line == -1)
				{
					return this.character == -1;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets the line of a <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" />.
		/// </summary>
		/// <value>The line of a <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" />.</value>
		public int Line
		{
			get
			{
				return this.line;
			}
			set
			{
				this.line = value;
			}
		}

		/// <summary>
		/// Gets a value that represents the <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" /> style for the zero position.
		/// </summary>
		/// <value>A value that represents the <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" /> style for the zero position.</value>
		public static Position Zero
		{
			get
			{
				return new Position(0, 0);
			}
		}
		
		/// <summary>
		/// Initializes a new <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" /> instance.
		/// </summary>
		/// <param name="line">The zero-based line number to use.</param>
		/// <param name="character">The zero-based character number to use.</param>
		public Position(int line, int character)
		{
			this.line = line;
			this.character = character;
		}

		/// <summary>
		/// Returns the position that occurs first, first line, then first character.
		/// </summary>
		/// <param name="position1">The position to evaluate.</param>
		/// <param name="position2">The position to evaluate.</param>
		/// <returns>
		/// The position that occurs first, first line, then first character.
		/// </returns>
		public static Position First(Position position1, Position position2)
		{
			if (position1 > position2)
			{
				return position2;
			}
			return position1;
		}

		/// <summary>
		/// Returns the position that occurs last, last line, then last character.
		/// </summary>
		/// <param name="position1">The position to evaluate.</param>
		/// <param name="position2">The position to evaluate.</param>
		/// <returns>
		/// The position that occurs last, last line, then last character.
		/// </returns>
		public static Position Last(Position position1, Position position2)
		{
			if (position1 > position2)
			{
				return position1;
			}
			return position2;
		}

		/// <summary>
		/// Determines whether the specified object instances are considered equal.
		/// </summary>
		/// <param name="obj">The object to compare with the current instance.</param>
		/// <returns>
		/// <c>True</c> if the objects are considered equal; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is Position))
			{
				return false;
			}
			Position position = (Position)obj;
			return this.line == position.line && this.character == position.character;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:QuaneniaSoftware.SyntaxEditor.Position" />.
		/// </returns>
		public override int GetHashCode()
		{
			return this.line.GetHashCode() + this.character.GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="T:System.String" /> that represents the current object.
		/// </summary>
		/// <returns>A <see cref="T:System.String" /> that represents the current object.</returns>
		public override string ToString()
		{
			return Module.DecryptString("12_521-6255", 6) + this.line + Module.DecryptString("12_521-6261", 6) + this.character + Module.DecryptString("12_521-6308", 6);
		}

		/// <summary>
		/// Determines whether two positions are equal.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>Whether the positions are equal.</returns>
		public static bool operator ==(Position left, Position right)
		{
			return left.Equals(right);
		}

		/// <summary>
		/// Determines whether two positions are not equal.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>Whether the positions are not equal.</returns>
		public static bool operator !=(Position left, Position right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Determines whether the first position occurs after the second.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>Whether the first position occurs after the second.</returns>
		public static bool operator >(Position left, Position right)
		{
			if (left.line == right.line)
			{
				return left.character > right.character;
			}
			return left.line > right.line;
		}

		/// <summary>
		/// Determines whether the first position occurs at or after the second.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>Whether the first position occurs at or after the second.</returns>
		public static bool operator >=(Position left, Position right)
		{
			if (!(left == right))
			{
				return left > right;
			}
			return true;
		}

		/// <summary>
		/// Determines whether the first position occurs before the second.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>Whether the first position occurs before the second.</returns>
		public static bool operator <(Position left, Position right)
		{
			if (left.line == right.line)
			{
				return left.character < right.character;
			}
			return left.line < right.line;
		}

		/// <summary>
		/// Determines whether the first position occurs at or before the second.
		/// </summary>
		/// <param name="left">The first position.</param>
		/// <param name="right">The second position.</param>
		/// <returns>Whether the first position occurs at or before the second.</returns>
		public static bool operator <=(Position left, Position right)
		{
			if (!(left == right))
			{
				return left < right;
			}
			return true;
		}

		/// <summary>
		/// The internal character value.
		/// </summary>
		private int character;

		/// <summary>
		/// The internal line value.
		/// </summary>
		private int line;
	}
}
