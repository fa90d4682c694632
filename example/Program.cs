using System.Drawing;
using System.Drawing.Imaging;
using Draritia.RShare;
static class Program {
	static void Main(string[] args) {
		// 64 sectors, lowest bit first: runs of set and unset sectors.
		byte[] sectorsMap={0xFF, 0xFF, 0x00, 0xF0, 0xFF, 0x0F, 0x00, 0xFF};
		using(Bitmap bar=ProgressBars.CreateProgressBar(sectorsMap, 64, 320, 16, Color.FromArgb(0, 150, 0), Color.FromArgb(200, 200, 200), 3)) {
			bar.Save(args[0], ImageFormat.Png);
		}
	}
}
