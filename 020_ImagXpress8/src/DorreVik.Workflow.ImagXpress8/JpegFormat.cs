/*
 * Three JPEG-family format choices with fixed values 0 to 2.
 */
namespace DorreVik.Workflow.ImagXpress8
{
    public enum JpegFormat
    {
        Jpeg = 0,
        Exif = 1,
        Pic = 2,
    }
}
