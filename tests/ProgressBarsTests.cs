using System;
using System.Drawing;
using Draritia.RShare;
using Xunit;
public class ProgressBarsTests {
	static readonly Color Green=Color.FromArgb(0, 150, 0), Grey=Color.FromArgb(150, 150, 150);
	static void AssertPixel(Color expected, Bitmap bar, int x, int y) {
		Assert.Equal(expected.ToArgb(), bar.GetPixel(x, y).ToArgb());
	}
	// One character a column of a bar: '#' filled, '.' empty.
	static string Columns(byte[] sectorsMap, int sectors, int width) {
		string columns="";
		using(Bitmap bar=ProgressBars.CreateProgressBar(sectorsMap, sectors, width, 3, Green, Grey, 3)) {
			for(int x=0; x<width; ++x) {
				columns+=bar.GetPixel(x, 0).R==0?'#':'.';
			}
		}
		return columns;
	}
	[Fact]
	public void DrawsShadedBarOfSectorMap() {
		// Sectors 0-7 set, 8-15 unset, 16-23 set: 8 sectors a column.
		using(Bitmap bar=ProgressBars.CreateProgressBar(new byte[] {0xFF, 0x00, 0xFF}, 24, 3, 9, Green, Grey, 3)) {
			AssertPixel(Green, bar, 0, 4);
			AssertPixel(Grey, bar, 1, 4);
			AssertPixel(Green, bar, 2, 4);
			AssertPixel(Color.FromArgb(0, 106, 0), bar, 0, 0);
			AssertPixel(Color.FromArgb(106, 106, 106), bar, 1, 8);
			for(int y=0; y<9; ++y) {
				AssertPixel(bar.GetPixel(2, y), bar, 2, 8-y);
			}
		}
		for(int height=1; height<=2; ++height) {
			using(Bitmap bar=ProgressBars.CreateProgressBar(new byte[] {0x01}, 1, 1, height, Green, Grey, 3)) {
				for(int y=0; y<height; ++y) {
					AssertPixel(Color.FromArgb(0, 106, 0), bar, 0, y);
				}
			}
		}
	}
	[Fact]
	public void SpreadsSectorsOverColumns() {
		// Sectors 2 and 5 unset: a 3,2,3,2 split empties columns 0 and 2 only.
		Assert.Equal(".#.#", Columns(new byte[] {0xDB, 0x03}, 10, 4));
		// Sector 0 set, 1 unset: a column covering no sector repeats the one before.
		Assert.Equal("##...", Columns(new byte[] {0x01}, 2, 5));
		// A complete map fills every column, for big sector counts too.
		Assert.Equal(new string('#', 21), Columns(new byte[] {0x07}, 3, 21));
		byte[] fullMap=new byte[2500000];
		for(int i=0; i<fullMap.Length; ++i) {
			fullMap[i]=0xFF;
		}
		Assert.Equal(new string('#', 1000), Columns(fullMap, 19999999, 1000));
		ArgumentOutOfRangeException error=Assert.Throws<ArgumentOutOfRangeException>(() => ProgressBars.CreateProgressBar(new byte[] {0x01}, 1, 1, -1, Green, Grey, 3));
		Assert.Equal("height", error.ParamName);
		// Height 0 gets through the shading to the bitmap, which refuses it.
		Assert.Throws<ArgumentException>(() => ProgressBars.CreateProgressBar(new byte[] {0x01}, 1, 1, 0, Green, Grey, 3));
	}
}
