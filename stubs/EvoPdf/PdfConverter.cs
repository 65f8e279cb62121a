// Stand-in for the commercial EvoPdf.HtmlToPdf library: HTML to PDF with the PDF's password and
// permissions, handed on to the HtmlRenderer.PdfSharp and PDFsharp packages. The licence key is
// taken as given and not read.
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;
using TheArtOfDev.HtmlRenderer.PdfSharp;

namespace EvoPdf.HtmlToPdf
{
    public enum EncryptionKeySize { Bit40, Bit128, Bit256 }

    public class PdfSecurityOptions
    {
        public string UserPassword { get; set; } = "";
        public EncryptionKeySize KeySize { get; set; } = EncryptionKeySize.Bit128;
        public bool CanAssembleDocument { get; set; } = true;
        public bool CanCopyContent { get; set; } = true;
        public bool CanEditContent { get; set; } = true;
        public bool CanFillFormFields { get; set; } = true;
        public bool CanPrint { get; set; } = true;
    }

    public class PdfConverter
    {
        public bool AvoidImageBreak { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public string LicenseKey { get; set; }
        public PdfSecurityOptions PdfSecurityOptions { get; } = new PdfSecurityOptions();

        /// <summary>Renders the HTML to A4 pages and writes them to the file, protected when a password is set.</summary>
        public void SavePdfFromHtmlStringToFile(string htmlString, string outFile)
        {
            using (PdfDocument pdf = PdfGenerator.GeneratePdf(htmlString ?? "", PdfSharp.PageSize.A4))
            {
                PdfSecurityOptions o = PdfSecurityOptions;
                if (!string.IsNullOrEmpty(o.UserPassword))
                {
                    PdfSecuritySettings s = pdf.SecuritySettings;
                    // PDFsharp 1.50 writes RC4 keys of 40 or 128 bits: 256 is given the longest it has.
                    s.DocumentSecurityLevel = o.KeySize == EncryptionKeySize.Bit40 ? PdfDocumentSecurityLevel.Encrypted40Bit : PdfDocumentSecurityLevel.Encrypted128Bit;
                    s.UserPassword = o.UserPassword;
                    s.PermitAssembleDocument = o.CanAssembleDocument;
                    s.PermitExtractContent = o.CanCopyContent;
                    s.PermitModifyDocument = o.CanEditContent;
                    s.PermitFormsFill = o.CanFillFormFields;
                    s.PermitPrint = o.CanPrint;
                }
                pdf.Save(outFile);
            }
        }
    }
}
