/*
 * Writes the target PDF path and the added image paths to a pipe-separated request file with a
 * GUID name in a fixed directory. WaitUntilPDFIsCreated then waits until that request file is
 * gone. DeleteGeneratedPDF can remove the PDF afterwards.
 */
using System;
using System.Collections;
using System.IO;

namespace Brivanex.PDFCreator
{
	public class PDFRequest
	{	
		private string _pdfFullName;
		private ArrayList _imageList = new ArrayList();
		private String currentPCR = null;

		public PDFRequest(string pdfFullName)
		{
			_pdfFullName = pdfFullName;
		}

		public void ClearImages()
		{
			_imageList.Clear();
		}

		public bool AddImage(string filename)
		{
			_imageList.Add(filename);
			return true;
		}

		public string GenerateRequestFile() 
		{
            try {
                string FileName = Path.Combine(@"C:\PDF_REQUESTS", System.Guid.NewGuid().ToString() + ".pcr");

                // CreateNew throws if the file already exists, and the catch below rethrows to the
                // caller.
                FileStream fsOut = new FileStream(FileName, FileMode.CreateNew, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fsOut);

                // The PDFNAME line comes first, then one IMAGE line per added path in insertion
                // order.
                sw.WriteLine("PDFNAME|" + _pdfFullName);

                foreach (string sImage in _imageList) {
                    sw.WriteLine("IMAGE|" + sImage);
                }
                sw.Flush();
                sw.Close();

                currentPCR = FileName;

                return FileName;
            }
            catch (Exception exc) {
                throw exc;
            }
		}

        public void WaitUntilPDFIsCreated() {
            // Polls without pausing; before any request is generated, File.Exists(null) is false,
            // so it returns at once.
            do {
            } while(File.Exists(currentPCR));
        }

        public bool DeleteGeneratedPDF()
        {
            try 
            {
                if (File.Exists(_pdfFullName))
                {
                    File.Delete(_pdfFullName);
                }
                // Also returns true when the PDF was absent; it returns false only when the
                // deletion throws.
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string[] GetImages() 
        {
            string []images = new string[_imageList.Count];

            int i = 0;
            foreach(string image in _imageList)
            {
                images[i] = image;
                i++;
            }

            return images;
        }
    }
}
