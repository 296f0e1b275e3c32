/*
 * Declares graph viewing styles and settings tab indexes; each alias shares the value of the
 * member it names.
 */
using System.Windows.Forms;

namespace ACR.PRIVONO.TRPublic.GraphSettingsControl
{
	public enum ViewingStyle
	{
		Color = 0,
		Mono = 1,
		MonoPlusSymbol = 2,
		Monochrome = Mono,
		MonoWithSymbols = MonoPlusSymbol,
	}

	public enum GraphSettingsTabKey
	{
		General = 0,
		Styles,
		Fonts,
		Color,
		Lines,
		Axis,
		DisplayAttributes = Styles
	}
}
