/*
 * Edition choices; Default (0) keeps the licensed instance's own edition.
 */
namespace DorreVik.Workflow.ImagXpress8
{
    public enum LicenseChoice
    {
        Default = 0,
        ImagXpressStandard = 1,
        ImagXpressView = 2,
        ImagXpressDocument = 3,
        ImagXpressPhoto = 4
    }
}
