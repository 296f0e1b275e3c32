using System;
using System.Collections;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.EquationUtility
{
	public class FinalEquationElementPair
	{
		private bool	m_bCompilePassed;
		// whether the compiling of the source code is successful 
		private enumEquationFileType	m_FileType;
		// Old Equation File or New Equation File

		private StruEquationInfo m_OldEquation;
		// equation in the old equation file
		private StruEquationInfo m_NewEquation;
		// equation in the new Equation file

		private string	m_NewSourceCodeIntact;
		// the intact source code that is newly generated in running order
		private int		m_NewGeneratedEquationNumber;
		// in running order, the equation number of new saved equation only count for save OLD Equation file  

		//-------------------------- end of old equation section

		private StruEquationInfo m_ExistEquation; // corresponding equation in curent testrec document
		private int		m_nVersion; // version for New Equation File
		private bool	m_IsDuplicate;

		private int			m_AxisNumber;
		private bool		m_bChannelExist;     // whether this channel is existed in the current document
		private FinalChannelElement		m_ChannelElement;

		private bool	m_bToImport;
		// whether to import this equation
		private FinalSubUnitElement		m_SubUnitElement = new FinalSubUnitElement();
   
		private enumEquOption			m_ImportEquOption;

		public bool CompilePassed 
		{
			get{ return m_bCompilePassed; }
			set{m_bCompilePassed = value; }
		}

		public int NewGeneratedEquationNumber
		{
			get { return m_NewGeneratedEquationNumber; }
			set { m_NewGeneratedEquationNumber = value; }
		}

		public string NewSourceCodeIntact
		{
			get { return m_NewSourceCodeIntact; }
			set { m_NewSourceCodeIntact = value; }
		}

		
		public enumEquOption ImportEquOption
		{
			get{ return m_ImportEquOption; }
			set{ m_ImportEquOption = value; }
		}

		public bool ChannelExist
		{
			get{ return m_bChannelExist;}
			set{ m_bChannelExist = value; }
		}
		
		public bool ToImport
		{
			get{ return m_bToImport; }
			set{ m_bToImport = value; }
		}

		public int Version
		{
			get{ return m_nVersion;}
			set{ m_nVersion = value; }
		}

		public StruEquationInfo OldEquation
		{
			get{ return m_OldEquation; }
			set{ m_OldEquation = value; }
		}

		public enumEquationFileType FileType
		{
			get{ return m_FileType;}
			set{ m_FileType = value;}
		}

		public StruEquationInfo NewEquation
		{
			get{ return m_NewEquation;}
			set{ m_NewEquation = value;}
		}

		public StruEquationInfo ExistEquation
		{
			get{ return m_ExistEquation;}
			set{ m_ExistEquation = value;}
		}
		
		public bool IsDuplicate
		{
			get{ return m_IsDuplicate;}
			set{ m_IsDuplicate = value; }
		}

		public int AxisNumber
		{
			get{ return m_AxisNumber;}
			set{ m_AxisNumber = value;}
		}

		public FinalSubUnitElement SubUnitElement
		{
			get{ return m_SubUnitElement;}
			set{ m_SubUnitElement = value;}
		}

		public FinalChannelElement ChannelElement
		{
			get{ return m_ChannelElement;}
			set{ m_ChannelElement = value;}

		}
	}
    

	/// <summary>
	/// Holds the sub-unit choices for one imported equation: the default existing sub-unit, the
	/// list of candidates, and whether a duplicate was found.
	/// </summary>
	public class FinalSubUnitElement
	{
		public  StruSubUnitInfo DefExistSubUnit;
		public ArrayList      SubUnitList = new ArrayList();
		public  bool          IsDuplicate = false;
	}
     

	/// <summary>
	/// One equation as identified by logger, channel and equation number, with its description and
	/// GUID.
	/// </summary>
	internal struct EquationEntry
	{
		public int    logger;
		public int    channel;
		public int    equnumber;
		public string description;
		public string equGUID;
	}

	/// <summary>
	/// Starts at 10, so Overwrite is 10, ImportAsNew 11 and UseExisting 12; a zero or default value
	/// of this field matches none of the three options.
	/// </summary>
	public enum enumEquOption
	{
		Overwrite = 10,
		ImportAsNew,
		UseExisting,
	}

	/// <summary>
	/// File_Old_Equation is pinned to 0, so it is also the default FileType of a new
	/// FinalEquationElementPair.
	/// </summary>
	public enum enumEquationFileType
	{
		File_Old_Equation = 0,
		File_New_Equaiton,
		File_DLF,
	}

	/// <summary>
	/// The order of these members gives each wizard page its index, from 0 (PageLoadFile) to 5
	/// (PageFinish); reordering them renumbers the pages.
	/// </summary>
	internal enum enumPageIndex
	{ 
		PageLoadFile = 0,
		PageLgch,
		PageUnit,
		PageEquationList,
		PageConfirmation,
		PageFinish
	}

	/// <summary>
	/// Succeed is 0, so any non-zero value is an import error.
	/// </summary>
	internal enum enumImportError
	{ 
		Succeed = 0,
		DuplicateGUID,
		InvalidFileFormat,
		InvalidFile,
		InvalidFileVersion
	}
 
	internal enum enumNAOption
	{
		NA=0
	}

	/// <summary>
	/// As a struct, ChannelElement is copied when read through the property, so changing a field of
	/// the returned value leaves the stored one unchanged.
	/// </summary>
	public struct FinalChannelElement
	{
		public int      ID;
		public string   Description;
		public int      Unit;
	}

}
