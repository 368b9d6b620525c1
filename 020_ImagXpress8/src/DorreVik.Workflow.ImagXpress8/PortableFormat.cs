/*
 * Three portable image format choices with fixed values 0 to 2.
 */
namespace DorreVik.Workflow.ImagXpress8
{
    public enum PortableFormat
    {
        Pbm = 0,
        Pgm = 1,
        Ppm = 2,
    }
}
