/*
 * Builds a WordprocessingML 2003 document with one picture element for each image. The public
 * constructor needs at least one image. It stores the title and name and picks a file extension
 * from the first image's format. The protected constructor only registers the w, v and o namespace
 * prefixes. WriteDoc writes the processing instruction that tells Windows to open the file in
 * Word, then the root with those prefixes and a body, and calls WritePict to add every image. Each
 * image is written as base64 PNG data and scaled down to at most 600 pixels wide.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Drawing;
using System.Xml;

namespace Velrotor.ProjectManager.Util
{
	public class WordPictWriter
	{
		private const string WordMLNS = "http://schemas.microsoft.com/office/word/2003/wordml";
		private const string VMLNS = "urn:schemas-microsoft-com:vml";
		private const string OfficeNS = "urn:schemas-microsoft-com:office:office";
		private const int maximumWidth = 600;

		private NameValueCollection namespaces;
		private string title;
		private string name;
		private string extension;
		private Image[] images;

		protected WordPictWriter()
		{
			namespaces = new NameValueCollection();
			namespaces.Add("w", WordMLNS);
			namespaces.Add("v", VMLNS);
			namespaces.Add("o", OfficeNS);
		}

		public WordPictWriter(Image[] images, string title, string name):this()
		{
			// An empty array throws here, because the extension below is read from images[0].
			if (images.Length == 0)
				throw new ArgumentException();
			this.title = title;
			this.name = name;
			this.images = images;
			SetExtension(images[0].RawFormat);
		}


		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		private void SetExtension(System.Drawing.Imaging.ImageFormat fmt)
		{
			// Only JPEG and GIF get an extension; any other format leaves it empty.
			if (fmt == System.Drawing.Imaging.ImageFormat.Jpeg)
				extension = ".jpg";
			else if (fmt == System.Drawing.Imaging.ImageFormat.Gif)
				extension = ".gif";
			else
				extension = "";
		}

		public NameValueCollection Namespaces
		{
			get { return namespaces; }
		}

		public void WriteDoc(XmlWriter wtr)
		{
			wtr.WriteStartDocument();
			wtr.WriteProcessingInstruction("mso-application", "progid=\"Word.Document\"");
			wtr.WriteStartElement("w","wordDocument", WordMLNS);
			// Declares each registered prefix as an xmlns attribute on the root element.
			foreach (string prefix in namespaces.AllKeys)
				wtr.WriteAttributeString("xmlns", prefix, null, namespaces[prefix]);

			wtr.WriteStartElement("body", WordMLNS);
			WritePict(wtr);
			wtr.WriteEndElement();
			
			wtr.WriteEndElement();
			wtr.WriteEndDocument();
		}

		protected void WritePict(XmlWriter wtr)
		{
			MemoryStream ms;
			byte[] data;
			int width;
			int height;
			// Numbers each picture, so that every page has a binData name and shape id of its own.
			int number = 0;
			foreach (Image image in images)
			{
				number++;
				ms = new MemoryStream();
				image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				data = ms.ToArray();
				ms.Close();

				width = image.Size.Width;
				height = image.Size.Height;
				//reduce width
				if(width > maximumWidth)
				{
					// Keeps the aspect ratio. An 800 by 400 image becomes 600 by 300, since
					// 400*600/800 = 300. The 1.0 factor makes the division happen in double before
					// the cast truncates.
					height = (int)(1.0*height*maximumWidth/width);
					width = maximumWidth;
				}

				wtr.WriteStartElement("pict", WordMLNS);
				//the binary picture data
				wtr.WriteStartElement("binData", WordMLNS);
				wtr.WriteAttributeString("name", WordMLNS,
					string.Format("wordml://{0}{1}{2}", name, number, extension));
				wtr.WriteBase64(data, 0, data.Length);
				wtr.WriteEndElement();

				wtr.WriteStartElement("shape", VMLNS);
				// The shape id is derived from the name and the picture's number.
				wtr.WriteAttributeString("id", "_x0000_" + name + number);
				wtr.WriteAttributeString("style", string.Format("width:{0}px;height:{1}px", width, height));
				wtr.WriteStartElement("imagedata", VMLNS);
				wtr.WriteAttributeString("src", string.Format("wordml://{0}{1}{2}", name, number, extension));
				wtr.WriteAttributeString("title", OfficeNS, title);
				wtr.WriteEndElement();

				// Closes the shape; the next line closes pict, so each image sits in its own pict.
				wtr.WriteEndElement();

				wtr.WriteEndElement();
			}
		}
	}
}
