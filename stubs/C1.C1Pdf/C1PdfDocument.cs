// Stand-in for C1.C1Pdf (the PDF writer): a document of pages with images drawn on them, saved as a PDF file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace C1.C1Pdf
{
	public enum ImageQualityEnum
	{
		High
	}

	public enum CompressionEnum
	{
		Default
	}

	public enum ImageSizeModeEnum
	{
		Scale
	}

	public class DocumentInfo
	{
		public string Author;
		public string Title;
	}

	/// <summary>
	/// Permissions asked for the document. They are kept only: PDF can enforce them only in an
	/// encrypted file, and this writer does not encrypt.
	/// </summary>
	public class PdfSecurity
	{
		public bool AllowCopyContent = true;
		public bool AllowEditAnnotations = true;
		public bool AllowEditContent = true;
		public bool AllowPrint = true;
	}

	/// <summary>
	/// Pages are sized in points (72 per inch). Each drawn image is stored as a JPEG (/DCTDecode).
	/// </summary>
	public class C1PdfDocument : IDisposable
	{
		private class PdfImage
		{
			public byte[] Jpeg;
			public int Width, Height;
			public RectangleF Bounds;
		}

		private class Page
		{
			public bool Landscape;
			public List<PdfImage> Images = new List<PdfImage>();
		}

		private List<Page> pages = new List<Page>();

		/// <summary>
		/// Kept only: every image is saved as a JPEG at quality 90 whatever this holds, while C1Pdf
		/// uses it to choose the image quality.
		/// </summary>
		public ImageQualityEnum ImageQuality = ImageQualityEnum.High;
		/// <summary>
		/// Kept only: content streams are written uncompressed, while C1Pdf compresses the file by
		/// this setting.
		/// </summary>
		public CompressionEnum Compression = CompressionEnum.Default;
		public DocumentInfo DocumentInfo = new DocumentInfo();
		public PdfSecurity Security = new PdfSecurity();
		// Only Letter (612 x 792 points) is used by the program.
		public PaperKind PaperKind = PaperKind.Letter;

		public C1PdfDocument()
		{
			Clear();
		}

		private Page Current { get { return pages[pages.Count - 1]; } }

		public bool Landscape
		{
			get { return Current.Landscape; }
			set { Current.Landscape = value; }
		}

		public RectangleF PageRectangle
		{
			// Always Letter in points, turned for Landscape, whatever PaperKind holds; C1Pdf sizes
			// pages by PaperKind.
			get { return Landscape ? new RectangleF(0, 0, 792, 612) : new RectangleF(0, 0, 612, 792); }
		}

		public void Clear()
		{
			pages.Clear();
			pages.Add(new Page());
		}

		public void NewPage()
		{
			pages.Add(new Page { Landscape = Landscape });
		}

		/// <summary>
		/// Scale: the image is made as large as fits in rect, keeping its shape, and placed in
		/// rect by align.
		/// </summary>
		public void DrawImage(Image img, RectangleF rect, ContentAlignment align, ImageSizeModeEnum mode)
		{
			float scale = Math.Min(rect.Width / img.Width, rect.Height / img.Height);
			SizeF size = new SizeF(img.Width * scale, img.Height * scale);
			float x = rect.X, y = rect.Y;
			string name = align.ToString();
			if(name.EndsWith("Center"))
				x += (rect.Width - size.Width) / 2;
			else if(name.EndsWith("Right"))
				x += rect.Width - size.Width;
			if(name.StartsWith("Middle"))
				y += (rect.Height - size.Height) / 2;
			else if(name.StartsWith("Bottom"))
				y += rect.Height - size.Height;

			PdfImage pdfImage = new PdfImage { Width = img.Width, Height = img.Height, Bounds = new RectangleF(new PointF(x, y), size) };
			using(Bitmap bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb))
			using(MemoryStream ms = new MemoryStream())
			{
				using(Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					g.DrawImage(img, 0, 0, img.Width, img.Height);
				}
				ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
				EncoderParameters quality = new EncoderParameters(1);
				quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
				bmp.Save(ms, jpeg, quality);
				pdfImage.Jpeg = ms.ToArray();
			}
			Current.Images.Add(pdfImage);
		}

		public void Save(Stream stream)
		{
			List<long> offsets = new List<long>();
			MemoryStream pdf = new MemoryStream();
			Action<string> write = s => { byte[] b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); };
			Action<int> begin = n => { offsets.Add(pdf.Position); write(n + " 0 obj\n"); };

			write("%PDF-1.4\n");
			// Objects: 1 catalog, 2 page tree, 3 info, then per page: page, contents, images.
			int next = 4;
			List<int> pageIds = new List<int>();
			foreach(Page page in pages)
			{
				pageIds.Add(next);
				next += 2 + page.Images.Count;
			}
			begin(1);
			write("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
			begin(2);
			write("<< /Type /Pages /Count " + pages.Count + " /Kids [" + string.Join(" ", pageIds.ConvertAll(id => id + " 0 R")) + "] >>\nendobj\n");
			begin(3);
			write("<< /Title " + PdfText(DocumentInfo.Title) + " /Author " + PdfText(DocumentInfo.Author) + " >>\nendobj\n");
			for(int p = 0; p < pages.Count; p++)
			{
				Page page = pages[p];
				int id = pageIds[p];
				bool landscape = page.Landscape;
				float height = landscape ? 612 : 792;
				StringBuilder content = new StringBuilder();
				StringBuilder resources = new StringBuilder();
				for(int i = 0; i < page.Images.Count; i++)
				{
					RectangleF r = page.Images[i].Bounds;
					content.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "q {0:0.###} 0 0 {1:0.###} {2:0.###} {3:0.###} cm /Im{4} Do Q\n", r.Width, r.Height, r.X, height - r.Bottom, i);
					resources.AppendFormat("/Im{0} {1} 0 R ", i, id + 2 + i);
				}
				begin(id);
				write("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + (landscape ? "792 612" : "612 792") + "] /Contents " + (id + 1) + " 0 R /Resources << /XObject << " + resources + ">> >> >>\nendobj\n");
				begin(id + 1);
				write("<< /Length " + content.Length + " >>\nstream\n" + content + "endstream\nendobj\n");
				for(int i = 0; i < page.Images.Count; i++)
				{
					PdfImage image = page.Images[i];
					begin(id + 2 + i);
					write("<< /Type /XObject /Subtype /Image /Width " + image.Width + " /Height " + image.Height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + image.Jpeg.Length + " >>\nstream\n");
					pdf.Write(image.Jpeg, 0, image.Jpeg.Length);
					write("\nendstream\nendobj\n");
				}
			}
			long xref = pdf.Position;
			write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
			foreach(long offset in offsets)
				write(offset.ToString("0000000000") + " 00000 n \n");
			write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R /Info 3 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			pdf.WriteTo(stream);
		}

		// Text strings are written as UTF-16BE hex with a byte order mark.
		private static string PdfText(string text)
		{
			return "<FEFF" + BitConverter.ToString(Encoding.BigEndianUnicode.GetBytes(text ?? "")).Replace("-", "") + ">";
		}

		public void Dispose()
		{
			pages.Clear();
		}
	}
}
