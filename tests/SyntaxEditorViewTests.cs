/*
 * Draws a TextStylePreview into a bitmap and checks that its background and its text come out in
 * the preview's own colours.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace RegeXPath.Tests
{
	public class SyntaxEditorViewTests
	{
		[Fact]
		public void TextStylePreviewPaintsItsTextInTheStyleColours()
		{
			using (TextStylePreview preview = new TextStylePreview())
			using (Bitmap bitmap = new Bitmap(200, 60))
			{
				preview.Size = bitmap.Size;
				preview.BackColor = Color.FromArgb(0, 0, 128);
				preview.ForeColor = Color.FromArgb(255, 255, 0);
				preview.Font = new Font(FontFamily.GenericSansSerif, 24, FontStyle.Bold);
				preview.Text = "WWW";
				preview.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));

				// Pixel (5, 5) must be plain background; after that only exact fore colour matches
				// are counted, and the bold 24-point "WWW" must give more than 50 of them.
				Assert.Equal(preview.BackColor.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
				int foreColorPixels = 0;
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						if (bitmap.GetPixel(x, y).ToArgb() == preview.ForeColor.ToArgb())
							foreColorPixels++;
				Assert.True(foreColorPixels > 50, foreColorPixels + " pixels in the fore colour");
			}
		}
	}
}
