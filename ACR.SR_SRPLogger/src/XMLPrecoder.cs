/*
 * Parses a precode XML text, finds the first PrecodeDocument element and copies its known
 * attributes into fields. It hands the whole document to the logger's connection only when
 * Identifier is UpdateFirmware and Receiver is IC102Connection. Text comes from the constructor or
 * LoadPrecodeXML(string), and RunPrecodeXML loads it lazily when no document exists yet. Loading,
 * running and parsing report exceptions through the preferences singleton instead of rethrowing,
 * so a failure shows up as a false result or unchanged fields.
 */
using System;
using System.Xml;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.SR_SRPLogger
{
	internal class XMLPrecoder
	{
		/// <summary>
		/// Supplies ExcptInfo for error messages and BConnection for running the matched document.
		/// </summary>
		BaseLogger BLogger = null;

		readonly string m_PrecodeDocumentTitle = "PrecodeDocument";
		/// <summary>
		/// These titles are const because they are used as switch case labels, which must be
		/// constants.
		/// </summary>
		private const string m_PrecodeExtraInfoTitle = "ExtraInfo";
		private const string m_PrecodeIdentifierTitle = "Identifier";
		readonly string m_PrecodeIC102ConnectionTitle = "IC102Connection";
		private const string m_PrecodeOriginatorTitle = "Originator";
		private const string m_PrecodeReceiverTitle = "Receiver";
		private const string m_PrecodeSenderTitle = "Sender";
		readonly string m_PrecodeUpdateFirmwareTitle = "UpdateFirmware";

		/// <summary>
		/// Attribute values start empty, so a document lacking Identifier or Receiver never matches
		/// in RunPrecodeXML.
		/// </summary>
		private string m_PrecodeExtraInfo = "";
		private string m_PrecodeIdentifier = "";
		private string m_PrecodeOriginator = "";
		private string m_PrecodeReceiver = "";
		private string m_PrecodeSender = "";
		private string m_PrecodeText = "";

		private XmlDocument m_PrecodeXML = null;

		internal XMLPrecoder(SR_SRPLogger argSRXLogger)
		{
			BLogger = argSRXLogger;
		}
		internal XMLPrecoder(SR_SRPLogger argSRXLogger, string argPrecodeText)
		{
			BLogger = argSRXLogger;
			m_PrecodeText = argPrecodeText;
		}

		internal void LoadPrecodeXML()
		{
			try
			{
				m_PrecodeXML = new XmlDocument();
				// If LoadXml throws, the error is reported and m_PrecodeXML stays a new, empty
				// document rather than null.
				m_PrecodeXML.LoadXml(m_PrecodeText);
			}
			catch (Exception argException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(argException,
						System.Reflection.MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
						System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.LoadFile, true, false
						);
			}
		}
		/// <summary>
		/// Replaces the stored text and reparses it, discarding any earlier document.
		/// </summary>
		internal void LoadPrecodeXML(string argPrecodeText)
		{
			m_PrecodeText = argPrecodeText;
			LoadPrecodeXML();
		}

		internal bool RunPrecodeXML()
		{
			bool result = false;
			try
			{
				bool isFoundPrecodeDocument = false;

				if ((m_PrecodeText != null) && (m_PrecodeText.Length > 0))
				{
					// Loading happens only when no document exists, so later text changes must go
					// through LoadPrecodeXML(string).
					if (m_PrecodeXML == null)
					{
						LoadPrecodeXML();
					};
					// For text starting with an XML declaration, FirstChild is that declaration
					// and the parser moves on to its next sibling.
					PrecodeDocumentParser(m_PrecodeXML.FirstChild, ref isFoundPrecodeDocument);
					// Comparisons are case-sensitive: Identifier="UpdateFirmware" with
					// Receiver="IC102Connection" calls the connection, while
					// Identifier="updatefirmware" leaves result false.
					if ((isFoundPrecodeDocument) && (m_PrecodeIdentifier == m_PrecodeUpdateFirmwareTitle)
							&& (m_PrecodeReceiver == m_PrecodeIC102ConnectionTitle))
					{
						result = BLogger.BConnection.RunPrecode(m_PrecodeXML.OuterXml);
					}
				}

				return result;
			}
			catch (Exception argException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(argException,
						System.Reflection.MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
						System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.LoadFile, true, false
						);
				return result;
			};
		}

		/// <summary>
		/// Depth-first search sharing isFound through ref, so once a match is set every later
		/// recursive call returns at once. Node names are compared as written, including any
		/// prefix.
		/// </summary>
		void PrecodeDocumentParser(XmlNode searchNode, ref bool isFound)
		{
			try
			{
				if (!isFound)
				{
					if (searchNode.NodeType == XmlNodeType.Element)
					{
						if (searchNode.Name == m_PrecodeDocumentTitle)
						{
							isFound = true;
							// Attributes not named in the switch are ignored.
							for (int iAttribute = 0; iAttribute < searchNode.Attributes.Count; iAttribute++)
							{
								switch (searchNode.Attributes[iAttribute].Name)
								{
									case m_PrecodeIdentifierTitle:
										m_PrecodeIdentifier = searchNode.Attributes[iAttribute].Value;
										break;
									case m_PrecodeOriginatorTitle:
										m_PrecodeOriginator = searchNode.Attributes[iAttribute].Value;
										break;
									case m_PrecodeSenderTitle:
										m_PrecodeSender = searchNode.Attributes[iAttribute].Value;
										break;
									case m_PrecodeReceiverTitle:
										m_PrecodeReceiver = searchNode.Attributes[iAttribute].Value;
										break;
									case m_PrecodeExtraInfoTitle:
										m_PrecodeExtraInfo = searchNode.Attributes[iAttribute].Value;
										break;
									default:
										break;
								}
							};
						}
						else
						{
							if (searchNode.HasChildNodes)
							{
								for (int iChildNode = 0; iChildNode < searchNode.ChildNodes.Count; iChildNode++)
								{
									PrecodeDocumentParser(searchNode.ChildNodes[iChildNode], ref isFound);
								}
							}
						}
					}
					else if (searchNode.NodeType == XmlNodeType.XmlDeclaration)
					{
						// Only a declaration passes the search to its sibling, so a comment or
						// whitespace node ends that branch without a match.
						if (searchNode.NextSibling != null)
						{
							PrecodeDocumentParser(searchNode.NextSibling, ref isFound);
						}
					}
				}
			}
			catch (Exception argException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(argException,
						System.Reflection.MethodInfo.GetCurrentMethod().Name + BLogger.ExcptInfo,
						System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
						OutputKey.LoadFile, true, false
						);
			};
		}
	}
}
