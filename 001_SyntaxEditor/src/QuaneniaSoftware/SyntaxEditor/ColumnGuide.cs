namespace QuaneniaSoftware.SyntaxEditor
{
	using System;
	using System.Drawing;

    public class ColumnGuide
	{
		private Color color = System.Drawing.SystemColors.ControlDark;
		private int value = 80;
		private ColumnGuideValueType valueType = ColumnGuideValueType.Column;

		public ColumnGuide()
		{
		}

		public ColumnGuide(ColumnGuideValueType valueType, int value, Color color) : this()
		{
			this.valueType = valueType;
			this.value = value;
			this.color = color;
		}

		public Color Color 
		{
			get => this.color;
	        set
	        {
		        if (this.color == value)
			        return;
		        this.color = value;
	        }
        }

		public int Value
		{
			get => this.value;
	        set
	        {
		        if (this.value == value)
			        return;
		        this.value = value;
	        }
        }

		public ColumnGuideValueType ValueType
		{
			get => this.valueType;
	        set
	        {
		        if (this.valueType == value)
			        return;
		        this.valueType = value;
	        }
        }
	}
}
