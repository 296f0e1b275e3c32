/*
 * Stores a font's name, bold, italic and underline flags and a size, and converts between a
 * System.Drawing.Font and a stored form in which the size is a multiplier clamped to 0.5–1.5.
 * ConvertToProEssentials writes all five properties from a Font, and ConvertToFont reads them
 * back, scaling the multiplier by 24 for titles or 16 otherwise, divided by 1.5.
 * ConvertDBFieldsToFont reads the same properties but uses FontSize directly as a point size. The
 * methods share state only through the properties, so each conversion uses whatever was last set.
 */
namespace ACR.PRIVONO.TRPublic
{
    public class CFontConverter
    {
        private bool m_FontBold = false;
        private bool m_FontItalic = false;
        private string m_FontName = "";
        /// <summary>
        /// This default of 10 reads as a point size in ConvertDBFieldsToFont; passed through
        /// ConvertToFont's scaling it becomes 106 for a non-title font.
        /// </summary>
        private float m_FontSize = 10;
        private bool m_FontUnderline = false;


        public CFontConverter()
        {
        }


        #region  ===========  Font conversion routines  ===========

        public System.Drawing.Font ConvertToFont(bool argIsTitleFont)
        {
            // Titles use 24 and other text 16, which matches the divisor in ConvertToProEssentials
            // so a size survives a round trip.
            double MaxDivisor;
            //Use a different multiplier for the title
            if (argIsTitleFont)
            {
                MaxDivisor = 24.0;
            }
            else {
                MaxDivisor = 16.0;
            }

            // The int cast truncates, so a non-title multiplier of 1.0 gives 16/1.5 = 10.67, which
            // becomes 10 points, while a title at 1.0 gives exactly 16.
            double TempDivisor = (int)((FontSize * MaxDivisor) / 1.5);

            double ScreenDivisor = TempDivisor;

            //Build the Font
            System.Drawing.FontStyle NewFontStyle = System.Drawing.FontStyle.Regular;
            if (FontBold) {
                // Assigning rather than OR-ing is harmless here because the style still holds
                // Regular, which is zero.
                NewFontStyle = System.Drawing.FontStyle.Bold;
            }
            if (FontItalic) {
                NewFontStyle = NewFontStyle | System.Drawing.FontStyle.Italic;
            }
            if (FontUnderline) {
                NewFontStyle = NewFontStyle | System.Drawing.FontStyle.Underline;
            }

            return new System.Drawing.Font(FontName, (float)ScreenDivisor, NewFontStyle);
        }


        /// <summary>
        /// Overwrites all five properties from argFont, so any earlier values are lost.
        /// </summary>
        public void ConvertToProEssentials(System.Drawing.Font argFont, bool argIsTitleFont)
        {
            double MaxDivisor;
            //Use a different multiplier for the title
            if (argIsTitleFont)
            {
                MaxDivisor = 24.0;
            }
            else {
                MaxDivisor = 16.0;
            }

            FontBold = argFont.Bold;
            FontItalic = argFont.Italic;
            FontUnderline = argFont.Underline;
            FontName = argFont.Name;

            // For example, a 12-point non-title font gives 12 × 1.5 / 16 = 1.125, and a 12-point
            // title gives 0.75.
            double TempFontSize = argFont.Size * 1.5 / MaxDivisor;
            if (TempFontSize < 0.5) {
                TempFontSize = 0.5;
            }
            // A 40-point non-title font gives 3.75 here, which is clamped to 1.5, so ConvertToFont
            // later returns only 16 points.
            if (TempFontSize > 1.5) {
                TempFontSize = 1.5;    //Font multipliers run from 0.5 - 1.5
            }

            FontSize = (float)TempFontSize;
        }

        /// <summary>
        /// Unlike ConvertToFont, no divisor is applied, so this only gives a sensible size when
        /// FontSize holds points rather than a multiplier.
        /// </summary>
        public System.Drawing.Font ConvertDBFieldsToFont()
        {
            System.Drawing.FontStyle NewFontStyle = System.Drawing.FontStyle.Regular;

            if (FontBold) {
                NewFontStyle = System.Drawing.FontStyle.Bold;
            }
            if (FontItalic) {
                NewFontStyle = NewFontStyle | System.Drawing.FontStyle.Italic;
            }
            if (FontUnderline) {
                NewFontStyle = NewFontStyle | System.Drawing.FontStyle.Underline;
            }

            return new System.Drawing.Font(FontName, FontSize, NewFontStyle);
        }


        #endregion ==============================================


        #region  ===========  Public Props  ===========

        public bool FontBold
        {
            get
            {
                return m_FontBold;
            }
            set
            {
                m_FontBold = value;
            }
        }
        public bool FontItalic
        {
            get
            {
                return m_FontItalic;
            }
            set
            {
                m_FontItalic = value;
            }
        }
        public string FontName
        {
            get
            {
                return m_FontName;
            }
            set
            {
                m_FontName = value;
            }
        }
        /// <summary>
        /// This holds either a multiplier or a point size depending on which method last set it,
        /// and nothing here records which.
        /// </summary>
        public float FontSize
        {
            get
            {
                return m_FontSize;
            }
            set
            {
                m_FontSize = value;
            }
        }
        public bool FontUnderline
        {
            get
            {
                return m_FontUnderline;
            }
            set
            {
                m_FontUnderline = value;
            }
        }

        #endregion ==========================================
    }
}
