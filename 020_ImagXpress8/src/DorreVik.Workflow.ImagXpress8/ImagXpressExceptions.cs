using System;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// An error of an ImagXpress 8 activity; InnerException, when set, holds the error of the ImagXpress component.
    /// </summary>
    public class ImagXpressException : Exception
    {
        /// <summary>
        /// Used for errors raised by this assembly itself, with no component error to wrap, such as
        /// an empty FileName in LoadImageX.
        /// </summary>
        public ImagXpressException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The Execute methods pass the caught component exception here, so callers get this
        /// assembly's type and still reach the original through InnerException.
        /// </summary>
        public ImagXpressException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>A color management (ICM) error of the ImagXpress component.</summary>
    public class IcmException : ImagXpressException
    {
        /// <summary>
        /// Wraps DorreVik.WinForms.ImagXpress8.IcmException.
        /// </summary>
        public IcmException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>An error of an ImageX operation (load, save, query, tags).</summary>
    public class ImageXException : ImagXpressException
    {
        /// <summary>
        /// Wraps DorreVik.WinForms.ImagXpress8.ImageXException.
        /// </summary>
        public ImageXException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>An error of an ImageXView operation.</summary>
    public class ImageXViewException : ImagXpressException
    {
        /// <summary>
        /// Wraps DorreVik.WinForms.ImagXpress8.ImageXViewException.
        /// </summary>
        public ImageXViewException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>An internet (HTTP, FTP) error of the ImagXpress component.</summary>
    public class InternetException : ImagXpressException
    {
        /// <summary>
        /// Wraps DorreVik.WinForms.ImagXpress8.InternetException.
        /// </summary>
        public InternetException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>An error of a Processor operation.</summary>
    public class ProcessorException : ImagXpressException
    {
        /// <summary>
        /// Wraps DorreVik.WinForms.ImagXpress8.ProcessorException.
        /// </summary>
        public ProcessorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
