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
			int w = ib.Width;
			int h = ib.Height;
			int max = Math.Max(max_w,max_h);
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
			int w = ib.Width;
			int h = ib.Height;
			int max = Math.Max(max_w,max_h);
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
			System.Drawing.Bitmap newBitmap31 = new System.Drawing.Bitmap(236,178);
			System.Drawing.Graphics a = System.Drawing.Graphics.FromImage(newBitmap31);
			a.Clear(System.Drawing.Color.Red);
			System.Drawing.Bitmap b = newBitmap;
			a.DrawImage (b,new System.Drawing.Rectangle(0,0,b.Width,b.Height)
				,0,0,b.Width,b.Height,System.Drawing.GraphicsUnit.Pixel);
			b.Dispose();
			newBitmap = newBitmap31;
								
			a.Dispose();
			return newBitmap;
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
			int hWidth = 0;
			int vHeight = 0;
			float ratio =0;
			float stretch =0;
			float increcement = 0;

			stretch = (float)Width/iWidth;
			increcement = (float) Height/iHeight;
			if(increcement < stretch)
			{
				ratio = increcement;
				// Half of the unused width is the left offset, for example a 100x100 image in
				// 200x100 has ratio 1 and offset 50.
				hWidth = System.Convert.ToInt16((Width-(iWidth*ratio))/2);
			}
			else
			{
				ratio = stretch;
				vHeight = System.Convert.ToInt16((Height-(iHeight*ratio))/2);
			}
			
			int destWidth = (int)(iWidth * ratio);			 
			int destHeight = (int)(iHeight * ratio);

			System.Drawing.Bitmap newBitmap31 = new System.Drawing.Bitmap(Width,Height,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			// Copying the source resolution keeps the printed size consistent with the source; a
			// source that records none (0 dpi, which SetResolution refuses) keeps the default.
			if (ib.HorizontalResolution > 0 && ib.VerticalResolution > 0)
				newBitmap31.SetResolution(ib.HorizontalResolution,ib.VerticalResolution);

			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newBitmap31);
			g.Clear(System.Drawing.Color.White);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic ;
			g.DrawImage (ib,new System.Drawing.Rectangle((int)(hWidth),(vHeight),destWidth,destHeight),
				new System.Drawing.Rectangle(lLeft,lTop,(int)(iWidth ),iHeight),System.Drawing.GraphicsUnit.Pixel);

			g.Dispose();
			ib.Dispose();
			return newBitmap31;
		}
	}
}
