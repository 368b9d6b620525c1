/*
 * Models a text annotation element whose attributes live in local fields until it is tied to a
 * native element, and in the native element afterwards. While NotateId is 0, each property only
 * reads or writes its field. Once NotateId is nonzero, a getter fetches the value from the element
 * identified by NotateId, LayerId and ElementId and refreshes the field. A setter stores the field
 * and then pushes the value. SetSpecificElement writes every cached field onto a freshly created
 * element in one pass, so values set before creation take effect then.
 */
using System;
using System.Drawing;

/**************************************************************************
'
'  File Name: TextTool.cs
'
'  Description: Class for abstraction of properties of a Notate NXP Text.
'		
'*************************************************************************/
namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// NotateId, LayerId and ElementId are not declared here and come from Element. The overridden
    /// SetSpecificElement is the hook that applies this type's own attributes.
    /// </summary>
    public class TextTool : Element
    {

        /// <summary>
        /// Cached attribute values. They are the only storage while the element is detached, and
        /// they supply what SetSpecificElement writes when the element is created.
        /// </summary>
        private int lclPenWidth = 0;
        private TextOrientation lclTextOrientation = TextOrientation.Degree0;
        private string lclText = "";
        /// <summary>
        /// Default font used if TextFont is never assigned before the element is created.
        /// </summary>
        private Font lclLogFont = new Font("Times New Roman", 15);
        private bool lclHighlightBack = false;
        private bool lclTextLocked = false;
        /// <summary>
        /// The four colour fields have no initializer and get their defaults in the constructor.
        /// </summary>
        private Color lclPenColor;
        private Color lclTextColor;
        private Color lclBackColor;
        private Color lclHatchColor;
        private BackStyle lclBackStyle = BackStyle.Opaque;
        private HatchStyle lclHatchStyle = HatchStyle.None;
        private AutoSize lclAutoSize = AutoSize.None;
        private TextJustification lclTextJustify = TextJustification.Left;
        private WangType lclWangType = WangType.TypedText;
        private bool lclTMSNote = false;

        /** default value for a text element 
        */
        public TextTool()
        {
            // default pen and text color
            this.lclPenColor = Color.FromArgb(255, 16, 255);
            // Background defaults to white and hatch colour to black, alongside the pen and text
            // colours.
            this.lclTextColor = Color.Black;
            this.lclBackColor = Color.White;
            this.lclHatchColor = Color.Black;
        }

        /**
	    * Set the specified attributes for the created element object.
	    * Private function used to set the attributes of the object after it has been created.
	    * 
	    * @param InternalNotateID
	    * 
	    */
        protected internal override void SetSpecificElement(Int32 InternalNotateID)
        {
            // Writes all cached attributes to the element with id ElementId under the given
            // internal control id; the calls pass no LayerId. Every attribute has its own call and
            // rc check. When HandleNotateError returns, the remaining attributes are still
            // written. Attributes use the NxpAttribute ids, not the NxpToolAttribute ids used by
            // the toolbar-defaults classes.
            Int32 rc;

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_LINE_WIDTH, (Int32)this.lclPenWidth);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }


            // Enum fields are written as their underlying integers, so the property getters can
            // cast them back.
            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_ORIENTATION, (Int32)this.lclTextOrientation);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }


            
            rc = WorkerImports.WrkrPrgSetElementAttributeString(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_TEXT, this.lclText);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            // ToHfont creates a caller-owned GDI handle for the cached font. It is released by
            // DeleteObject after the font call.
            IntPtr hFont = lclLogFont.ToHfont();

            rc = WorkerImports.WrkrElementSetFont(InternalNotateID, ElementId, hFont);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }
            WorkerImports.DeleteObject(hFont);


            
            rc = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_HIGHLIGHTBACK, this.lclHighlightBack);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            // The TMS note flag and the text-locked flag are written here, though the
            // toolbar-defaults class exposes neither.
            rc = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_TMS_TEXT, this.lclTMSNote);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_LOCKED, this.lclTextLocked);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }


            
            // Colours are packed with ColorTranslator.ToWin32 into 0x00BBGGRR integers, which
            // drops any alpha.
            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_PEN_COLOR, ColorTranslator.ToWin32(this.lclPenColor));
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_COLOR, ColorTranslator.ToWin32(this.lclTextColor));
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_BACKGROUND_COLOR, ColorTranslator.ToWin32(this.lclBackColor));
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_HATCH_COLOR, ColorTranslator.ToWin32(this.lclHatchColor));
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_BACKCOLOR_STYLE, (Int32)this.lclBackStyle);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_HATCH_STYLE, (Int32)this.lclHatchStyle);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_AUTOSIZE, (Int32)this.lclAutoSize);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_JUSTIFICATION, (Int32)this.lclTextJustify);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }

            // WangType is written last. Its field defaults to WangType.TypedText.
            rc = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)NxpAttribute.NXATTR_WANGTYPE, (Int32)this.lclWangType);
            if (rc != Notate.RcOK)
            {
                ErrorHandler.HandleNotateError(rc);
            }
        }


        /// <summary>
        /// Line width of this text element. lclPenWidth is the out argument of the native read, so
        /// on the attached path the read result lands straight in the cache.
        /// </summary>
        public int PenWidth 
	    {

		    get {
			    // A NotateId of 0 means no native element is attached. The cached width is then
			    // returned without any call.
			    if (this.NotateId != 0) {
				    int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_LINE_WIDTH, out lclPenWidth);
				    if(rc!=Notate.RcOK){
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
			    return lclPenWidth;
		    }
		    set {
			    // The cache is updated before the attachment check, so a width set while detached
			    // is kept and later applied by SetSpecificElement.
			    lclPenWidth= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_LINE_WIDTH, value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }

	    public TextOrientation TextOrientation 
	    {

		    get {
			    // temp is seeded from the cache so the detached path casts back the cached value
			    // unchanged. On the attached path it holds the native integer before the cast.
			    Int32 temp= (Int32)this.lclTextOrientation;
			    if (this.NotateId != 0) {
				    int rc=  WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_ORIENTATION, out temp);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    this.lclTextOrientation=(TextOrientation)temp;
			    return this.lclTextOrientation;
		    }
		    set {
			    this.lclTextOrientation= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_ORIENTATION, (Int32)value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }

	    public string Text
	    {

		    get {
			    if (this.NotateId != 0) {
				    // The native text is read straight into lclText through the out argument,
				    // replacing the cached string.
				    int rc = WorkerImports.WrkrGetObjectAttributeString(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_TEXT, out lclText); 
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return lclText;
		    }
		    set {
			    lclText= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeString(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_TEXT, value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }

	    public Font TextFont 
	    {
		    get {
			    if (this.NotateId != 0) {
				    int rc = Notate.RcOK;
                    IntPtr hFont;
				    // Font.FromHfont replaces the cached font with one built from the native
				    // handle. This happens before rc is checked.
				    rc= WorkerImports.WrkrPrgGetItemFont(this.NotateId, this.LayerId, this.ElementId, out hFont); 
                    lclLogFont = Font.FromHfont(hFont);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return lclLogFont;			
		    }
		    set {
			    lclLogFont= value;
			    if (this.NotateId != 0) {
				    int rc;
                    // The new font is converted to a fresh GDI handle, passed to the element, and
                    // released immediately after the call.
                    IntPtr hFont = lclLogFont.ToHfont();
				    rc= WorkerImports.WrkrPrgSetItemFont(this.NotateId, this.LayerId, this.ElementId, hFont);
                    WorkerImports.DeleteObject(hFont);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }

	    public bool HighlightBack 
	    {

		    get {
			    if (this.NotateId != 0) {
				    // The native flag is read straight into the cached field through the out
				    // argument.
				    int rc= WorkerImports.WrkrGetObjectAttributeBool(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_HIGHLIGHTBACK, out this.lclHighlightBack);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclHighlightBack;

		    }
		    set {
			    this.lclHighlightBack = value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeBool(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_HIGHLIGHTBACK, value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }
	    }


	    /// <summary>
	    /// Flag written through the NXATTR_TMS_TEXT attribute. It defaults to false and follows the
	    /// same cache-then-native pattern.
	    /// </summary>
	    public bool TMSNote 
	    {

		    get {
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrGetObjectAttributeBool(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TMS_TEXT, out this.lclTMSNote);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclTMSNote;
		    }
		    set {
			    this.lclTMSNote = value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeBool(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TMS_TEXT, value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }

	    /// <summary>
	    /// Whether the element's text is locked (NXATTR_TEXT_LOCKED). It defaults to false.
	    /// </summary>
	    public bool TextLocked 
	    {
		    get {
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrGetObjectAttributeBool(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_LOCKED, out this.lclTextLocked);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclTextLocked;
		    }
		    set {
			    this.lclTextLocked= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeBool(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_LOCKED, value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }

	    public Color PenColor 
	    {

		    get {
			    if (this.NotateId != 0) {
				    Int32 tempColor;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_PEN_COLOR, out tempColor);
				    // FromOle unpacks the 0x00BBGGRR integer, and the cache is refreshed before rc
				    // is looked at. For example, a stored 255 becomes a colour with R=255, G=0,
				    // B=0.
				    this.lclPenColor = ColorTranslator.FromOle(tempColor);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclPenColor;
		    }
		    set {
			    this.lclPenColor= value;
			    if (this.NotateId != 0) {
				    // The colour is packed with ToWin32 from the field just assigned, so alpha
				    // does not reach the native element.
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_PEN_COLOR, ColorTranslator.ToWin32(this.lclPenColor));
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
		    }

	    }

	    public Color TextColor 
	    {

		    get {
			    if (this.NotateId != 0) {
				    Int32 tempColor;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_COLOR, out tempColor);
				    this.lclTextColor = ColorTranslator.FromOle(tempColor);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclTextColor;
		    }
		    set {
			    this.lclTextColor= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_COLOR, ColorTranslator.ToWin32(this.lclTextColor));
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
		    }

	    }

	    public Color BackColor 
	    {

		    get {
			    if (this.NotateId != 0) {
				    Int32 tempColor;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_BACKGROUND_COLOR, out tempColor);
				    this.lclBackColor = ColorTranslator.FromOle(tempColor);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclBackColor;
		    }
		    set {
			    this.lclBackColor= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_BACKGROUND_COLOR, ColorTranslator.ToWin32(this.lclBackColor));
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
		    }

	    }

	    public Color HatchColor 
	    {

		    get {
			    if (this.NotateId != 0) {
				    Int32 tempColor;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_HATCH_COLOR, out tempColor);
				    this.lclHatchColor = ColorTranslator.FromOle(tempColor);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    return this.lclHatchColor;
		    }
		    set {
			    this.lclHatchColor= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_HATCH_COLOR, ColorTranslator.ToWin32(this.lclHatchColor));
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }
	    }

	    public BackStyle BackStyle 
	    {

		    get {
			    // Seeded from the cache so the detached path round-trips the stored style. The
			    // cast below then writes the result back into lclBackStyle on either path.
			    Int32 tempStyle = (Int32)this.lclBackStyle;
			    if (this.NotateId != 0) {
				    tempStyle = (Int32)this.lclBackStyle;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_BACKCOLOR_STYLE, out tempStyle);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    this.lclBackStyle = (BackStyle)tempStyle;
			    return this.lclBackStyle;
		    }
		    set {
			    this.lclBackStyle= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_BACKCOLOR_STYLE, (Int32)value );
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }
	    }

	    public HatchStyle HatchStyle 
	    {

		    get {
			    Int32 tempStyle = (Int32)this.lclHatchStyle;
			    if (this.NotateId != 0) {
				    tempStyle = (Int32)this.lclHatchStyle;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_HATCH_STYLE, out tempStyle);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    // The integer is cast to HatchStyle without validation and cached, even if no
			    // member has that value.
			    this.lclHatchStyle = (HatchStyle)tempStyle;
			    return this.lclHatchStyle;
		    }
		    set {
			    this.lclHatchStyle= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_HATCH_STYLE, (Int32)value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
		    }
	    }

	    public AutoSize AutoSize 
	    {
		    get {
			    // Same seed-read-cast pattern as BackStyle, for the auto-size mode.
			    Int32 tempSize = (Int32)this.lclAutoSize; 
			    if (this.NotateId != 0) {
				    tempSize = (Int32)this.lclAutoSize;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_AUTOSIZE, out tempSize);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    this.lclAutoSize = (AutoSize)tempSize;
			    return this.lclAutoSize;
		    }
		    set {
			    this.lclAutoSize= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_AUTOSIZE, (Int32)value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Horizontal justification of the text (NXATTR_TEXT_JUSTIFICATION). It defaults to
	    /// TextJustification.Left.
	    /// </summary>
	    public TextJustification TextJustification 
	    {

		    get {
			    Int32 tempJustify = (Int32)this.lclTextJustify;
			    if (this.NotateId != 0) {
				    tempJustify = (Int32)this.lclTextJustify;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_JUSTIFICATION, out tempJustify);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    this.lclTextJustify = (TextJustification)tempJustify;
			    return this.lclTextJustify;
		    }
		    set {
			    this.lclTextJustify= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_TEXT_JUSTIFICATION, (Int32)value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Element type recorded under NXATTR_WANGTYPE. It uses the same seed-read-cast pattern and
	    /// defaults to TypedText.
	    /// </summary>
	    public WangType WangType 
	    {

		    get {
			    Int32 tempWang = (Int32)this.lclWangType;
			    if (this.NotateId != 0) {
				    tempWang = (Int32)this.lclWangType;
				    int rc= WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_WANGTYPE, out tempWang);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
			    this.lclWangType = (WangType)tempWang;
			    return this.lclWangType;
		    }
		    set {
			    this.lclWangType= value;
			    if (this.NotateId != 0) {
				    int rc= WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, this.LayerId, this.ElementId, (int)NxpAttribute.NXATTR_WANGTYPE, (Int32)value);
				    if (rc != Notate.RcOK) {
					    ErrorHandler.HandleNotateError(rc);
				    }
			    }
    			
		    }

	    }
    }
}
