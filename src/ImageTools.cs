using System;
using System.IO;
namespace brabefen
{
	/// <summary>
	/// Summary description for ImageTools.
	/// </summary>
	public class ImageTools
	{
		public ImageTools()
		{
		}
		/// <summary>
		/// Shrinks to fit inside max_w by max_h keeping the aspect ratio and never enlarges; the
		/// side furthest over its limit is brought to it.
		/// </summary>
		public static System.Drawing.Bitmap imageResize(MemoryStream ms, int max_w, int max_h ) 
		{
			System.Drawing.Image ib = System.Drawing.Image.FromStream(ms);
			int newW = ib.Width;
			int newH = ib.Height;
			if (ib.Width > max_w || ib.Height > max_h) 
			{
				if (ib.Width * max_h > ib.Height * max_w) 
				{
					newW = max_w;
					// Integer arithmetic truncates, for example 1000x600 into 128 wide gives
					// 600*128/1000 = 76 high.
					newH = ib.Height *max_w / ib.Width;				
				}
				else 
				{
					newW = ib.Width * max_h/ ib.Height;
					newH = max_h;
				}
			}
			System.Drawing.Bitmap newBitmap= new System.Drawing.Bitmap( ib,newW,newH );
			ib.Dispose();
			return newBitmap;
		}
		public static System.Drawing.Bitmap imageResize_Report(MemoryStream ms, int max_w, int max_h ) 
		{
			System.Drawing.Image ib = System.Drawing.Image.FromStream(ms);
			int newW = ib.Width;
			int newH = ib.Height;
			if (ib.Width > max_w || ib.Height > max_h) 
			{
				if (ib.Width * max_h > ib.Height * max_w) 
				{
					newW = max_w;
					newH = ib.Height *max_w / ib.Width;				
				}
				else 
				{
					newW = ib.Width * max_h/ ib.Height;
					newH = max_h;
				}
			}
			System.Drawing.Bitmap newBitmap= new System.Drawing.Bitmap( ib,newW,newH );
			ib.Dispose();

			// Always returns a fixed 236x178 canvas filled with red, with the scaled image drawn
			// at its top left.
			System.Drawing.Bitmap canvas = new System.Drawing.Bitmap(236,178);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(canvas);
			g.Clear(System.Drawing.Color.Red);
			g.DrawImage (newBitmap,new System.Drawing.Rectangle(0,0,newBitmap.Width,newBitmap.Height)
				,0,0,newBitmap.Width,newBitmap.Height,System.Drawing.GraphicsUnit.Pixel);
			newBitmap.Dispose();
			g.Dispose();
			return canvas;
		}
		/// <summary>
		/// Fits the image inside Width by Height keeping the aspect ratio, centred on a white
		/// 24-bit canvas, and scales up as well as down.
		/// </summary>
		public static System.Drawing.Bitmap imageResize_Reports(MemoryStream ms,
			int Width, int Height) 
		{
			System.Drawing.Image ib = System.Drawing.Image.FromStream(ms);
			int iWidth = ib.Width;
			int iHeight = ib.Height;
			int lTop = 0;
			int lLeft = 0;
			int leftOffset = 0;
			int topOffset = 0;
			float ratio =0;
			float widthRatio =0;
			float heightRatio = 0;

			widthRatio = (float)Width/iWidth;
			heightRatio = (float) Height/iHeight;
			if(heightRatio < widthRatio)
			{
				ratio = heightRatio;
				// Half of the unused width is the left offset, for example a 100x100 image in
				// 200x100 has ratio 1 and offset 50.
				leftOffset = System.Convert.ToInt16((Width-(iWidth*ratio))/2);
			}
			else
			{
				ratio = widthRatio;
				topOffset = System.Convert.ToInt16((Height-(iHeight*ratio))/2);
			}
			
			int destWidth = (int)(iWidth * ratio);			 
			int destHeight = (int)(iHeight * ratio);

			System.Drawing.Bitmap canvas = new System.Drawing.Bitmap(Width,Height,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			// Copying the source resolution keeps the printed size consistent with the source; a
			// source that records none (0 dpi, which SetResolution refuses) keeps the default.
			if (ib.HorizontalResolution > 0 && ib.VerticalResolution > 0)
				canvas.SetResolution(ib.HorizontalResolution,ib.VerticalResolution);

			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(canvas);
			g.Clear(System.Drawing.Color.White);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic ;
			g.DrawImage (ib,new System.Drawing.Rectangle(leftOffset,topOffset,destWidth,destHeight),
				new System.Drawing.Rectangle(lLeft,lTop,iWidth,iHeight),System.Drawing.GraphicsUnit.Pixel);

			g.Dispose();
			ib.Dispose();
			return canvas;
		}
	}
}
