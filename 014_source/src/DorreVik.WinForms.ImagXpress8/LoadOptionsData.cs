/*
 * Holds the load settings that apply to every format: geometry (rotation, resize, crop, aspect
 * ratio), color management profile and intent, and thumbnail, gray, alpha and black handling.
 * Settings that apply only to one format live in the separate LoadOptions*Data structs.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System.Drawing;

	internal struct LoadOptionsData
	{
		internal bool useEmbeddedColorManagement;
		internal bool maintainAspectRatio;
		internal int imageOffset;
		internal LoadMode loadMode;
		internal RotateAngle rotation;
		internal Size resize;
		internal Rectangle cropRectangle;
		internal string icmSourceProfileName;
		internal RenderIntent icmIntent;
		internal bool cameraRawEnabled;
		internal bool scaleToGray;
		internal ThumbnailSize thumbnailSize;
		internal bool loadAlphaChannel;
		internal bool preserveBlack;
	}
}
