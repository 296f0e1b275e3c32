using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.CodeDom.Compiler;

namespace ACR.PRIVONO.TRPublic {
	public class EquationTemplate {

		private const string ID_IMPORTSTART = @"'Import Section Start (98799410-4379-11db-b0de-0800200c9a66)";
		private const string ID_IMPORTEND = @"'Import Section End (98799410-4379-11db-b0de-0800200c9a66)";

		private const string ID_EQUCLASSSTART = @"Public Class EquationTemplate";
		private const string ID_CPLEQUCLASSSTART = @"Public Class CompoundlineEquationTemplate";

		private const string ID_EQUVARIABLESTART = "'Standard Equation Variables Available Start (98799410-4379-11db-b0de-0800200c9a66)";
		private const string ID_EQUVARIABLEEND	= "'Standard Equation Variables Available End (98799410-4379-11db-b0de-0800200c9a66)";

		private const string ID_CPLEQUVARIABLESTART = "'Standard CompoundlineEquation Variables Available Start (98799410-4379-11db-b0de-0800200c9a66)";
		private const string ID_CPLEQUVARIABLEEND	= "'Standard CompoundlineEquation Variables Available End (98799410-4379-11db-b0de-0800200c9a66)";

		private const string ID_USERCODESTART = "'Insert Equation Source Below (98799410-4379-11db-b0de-0800200c9a66)";
		private const string ID_USERCODEEND	= "'End of Equation Source (98799410-4379-11db-b0de-0800200c9a66)";
		private const string ID_CPLUSERCODESTART = "'Insert CompoundlineEquation Source Below (98799410-4379-11db-b0de-0800200c9a66)";
		private const string ID_CPLUSERCODEEND =  "'End of CompoundlineEquation Source (98799410-4379-11db-b0de-0800200c9a66)";

		public static string GetEquationProjectCode(string GUID, string SourceCode, ref int UserCodeFirstLine) {
			// Returns the VB Code which is the Standard Equation Template with the Users Code inserted
			// Also renames the Class name by inserting the GUID into it
			string Code = "";
			int LoopIndex;

			try {
				Code = Preferences.RM.GetString("EquationTemplateCode", Preferences.CI);

				//Insert The GUID into the class name
				string Code1, Code2;
				string Code3;
				Code1 = Code.Substring(0,Code.IndexOf(ID_EQUCLASSSTART));
				Code2 = Code.Substring(Code.IndexOf(ID_EQUCLASSSTART),Code.IndexOf(ID_CPLEQUCLASSSTART,0,Code.Length)-Code.IndexOf(ID_EQUCLASSSTART));
				Code2 = Code2.Replace(ID_EQUCLASSSTART,"Public Class Equ" + GUID);
				Code = Code1 + "\r\n" + Code2;

				Code1 = Code.Substring(0,Code.IndexOf(ID_USERCODESTART));
				Code3 = ID_USERCODEEND;
				Code2 = Code.Substring(Code.IndexOf(Code3));
				Code2 = Code2.Substring(Code3.Length, Code2.Length-Code3.Length);
				Code = Code1 + "\r\n" + SourceCode + "\r\n" + Code2;

				//Code1 and Code2 in the procedures above are the stuff before and after the code provided by the user
				//Code1 can be used to determine what the first line of the users code should be using
				//the following loop
				LoopIndex = 0;
				UserCodeFirstLine = 0;
				while (Code1.IndexOf("\r\n",LoopIndex, Code1.Length-LoopIndex)>=0) {
					LoopIndex = Code1.IndexOf("\r\n",LoopIndex, Code1.Length-LoopIndex)+2;
					UserCodeFirstLine = UserCodeFirstLine + 1;
				}
				UserCodeFirstLine = UserCodeFirstLine+1;

				return Code;
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
			return Code;
		}
		public static string GetCompoundlineEquationProjectCode(string GUID, string SourceCode, ref int UserCodeFirstLine) {
			// Returns the VB Code which is the Standard Equation Template with the Users Code inserted
			// Also renames the Class name by inserting the GUID into it
			string Code = "";
			string Code1;
			string Code2;
			string ImportSection;
			int LoopIndex;

			try {
				Code = Preferences.RM.GetString("EquationTemplateCode", Preferences.CI);
				//Import Section
				ImportSection = Code.Substring(Code.IndexOf(ID_IMPORTSTART),Code.IndexOf(ID_IMPORTEND,0,Code.Length)-Code.IndexOf(ID_IMPORTSTART));
				Code2 = Code.Substring(Code.IndexOf(ID_CPLEQUVARIABLESTART), Code.Length-Code.IndexOf(ID_CPLEQUVARIABLESTART));
				Code = "\r\n" + "Public Class Equ" + GUID + "\r\n" + Code2;

				Code1 = ImportSection + Code.Substring(0,Code.IndexOf(ID_CPLUSERCODESTART,0,Code.Length));
				
				Code2 = Code.Substring(Code.IndexOf(ID_CPLUSERCODEEND));
				Code2 = Code2.Replace(ID_CPLUSERCODEEND,"");
				Code = Code1 + "\r\n" + SourceCode + "\r\n" + Code2;

				//Code1 and Code2 in the procedures above are the stuff before and after the code provided by the user
				//Code1 can be used to determine what the first line of the users code should be using
				//the following loop
				LoopIndex = 0;
				UserCodeFirstLine = 0;
				while (Code1.IndexOf("\r\n",LoopIndex, Code1.Length-LoopIndex)>=0) {
					LoopIndex = Code1.IndexOf("\r\n",LoopIndex, Code1.Length-LoopIndex)+2;
					UserCodeFirstLine = UserCodeFirstLine + 1;
				}
				UserCodeFirstLine = UserCodeFirstLine+1;

				return Code;
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
			return Code;
		}
		public static string GetStandardEquationVariableCode() {
			string Code = "";
			try { 
				Code = Preferences.RM.GetString("EquationTemplateCode", Preferences.CI);
				Code = Code.Substring(Code.IndexOf(ID_EQUVARIABLESTART) + ID_EQUVARIABLESTART.Length,Code.IndexOf(ID_EQUVARIABLEEND)-Code.IndexOf(ID_EQUVARIABLESTART)-ID_EQUVARIABLESTART.Length);
				Code = Code.Replace(ID_EQUVARIABLEEND,"");
				return Code;
			} catch(Exception ex) {
				MessageBox.Show(ex.Message);
			}
			return Code;
		}
		public static string GetCompoundlineEquationVariableCode() {
			string Code = "";
			try { 
				Code = Preferences.RM.GetString("EquationTemplateCode", Preferences.CI);
				Code = Code.Substring(Code.IndexOf(ID_CPLEQUVARIABLESTART) + ID_CPLEQUVARIABLESTART.Length,Code.IndexOf(ID_CPLEQUVARIABLEEND)-Code.IndexOf(ID_CPLEQUVARIABLESTART)-ID_CPLEQUVARIABLESTART.Length);
				Code = Code.Replace(ID_CPLEQUVARIABLEEND,"");
				return Code;
			} catch(Exception ex) {
				MessageBox.Show(ex.Message);
			}
			return Code;
		}
		public static Boolean TestEquation(StruEquationInfo equinfo, Boolean IsCompoundline) {
			// Try to compile the Equation dynamically
			string EQUDLL;
			string DLLFile;
			string SourceCode="";
			int i = 0;

			try { 
				EQUDLL = Preferences.PreferencesPath() + "TestEqu" + equinfo.EqnGUID + ".dll";
				DLLFile = Preferences.PreferencesPath()  + "TestEqu" + equinfo.EqnGUID;

				if (File.Exists(EQUDLL)) {File.Delete(EQUDLL);}
				if (File.Exists(DLLFile + ".pdb")) {File.Delete(DLLFile + ".pdb");}

				VBCodeProvider provider = new VBCodeProvider();
				
				string[] Referneces = {"System.dll", "System.Windows.Forms.dll",
										  "Microsoft.VisualBasic.dll","Mscorlib.dll",
										  System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath).Trim() + "\\ACR.PRIVONO.TRFileFrames.dll"};

				if (Referneces[4].IndexOf("file:\\",0) == 0) {
					Referneces[4] = Referneces[4].Substring(6,Referneces[4].Length-6);
				}
				
				CompilerParameters parameters = new CompilerParameters(Referneces, EQUDLL, true);
				parameters.GenerateInMemory = true;
				parameters.TreatWarningsAsErrors = false;
				parameters.WarningLevel = 3;
				parameters.IncludeDebugInformation = true;
				parameters.GenerateExecutable = false;
				parameters.OutputAssembly = EQUDLL;

				ICodeCompiler icc = provider.CreateCompiler();
				
				if (IsCompoundline == false) {
					SourceCode = GetEquationProjectCode(equinfo.EqnGUID,equinfo.EqnSource, ref i);
				} else {
					SourceCode = GetCompoundlineEquationProjectCode(equinfo.EqnGUID,equinfo.EqnSource, ref i);
				}
				CompilerResults results = icc.CompileAssemblyFromSource(parameters, SourceCode);

				//Delete the DLL;
				if (File.Exists(EQUDLL)) {File.Delete(EQUDLL);}
				if (File.Exists(DLLFile + ".pdb")) {File.Delete(DLLFile + ".pdb");}


				string FailString = Preferences.RM.GetString("EquCompileFail", Preferences.CI) + "\r\n\r\n";
				
				if (results.Errors.HasErrors) {
					//Show some error here as well as return false;
					foreach (CompilerError err in results.Errors) { 
						FailString += string.Format("Line {0}, Col {1}: Error {2} - {3}\r\n", err.Line-i, err.Column, err.ErrorNumber, err.ErrorText);
					}

					MessageBox.Show(null, FailString, Preferences.RM.GetString("EquationSource", Preferences.CI), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				} else {
					return true;
				}
			} catch(Exception ex) {
				MessageBox.Show(null,ex.Message,equinfo.EqnDescription,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			} 
		}
		public static object InstanceEquation(string GUID, string EquationGUID, string EquationSource, string FailResource, Boolean IsCompoundline) {
			// Try to compile the Equation dynamically and create an instance of it
			// If the equation dll already exists in the temporary directory it is loaded from there instead
			const Boolean EqnLoadDLL = true;

			string EQUDLL;
			string SourceCode="";
			int i = 0;
			Assembly asmb;
			Type equtype;
			Object returnObj;
			object[] aobjConstructorProp;
			String strAssmName;

		
				
			EQUDLL = Preferences.PreferencesPath() + @"\Temporary equation files\" + GUID + "Equ" + EquationGUID + ".dll";
        
			strAssmName = "Equ" + EquationGUID;

			try { 
				aobjConstructorProp = new object[0];

				if (!File.Exists(EQUDLL)) {
					VBCodeProvider provider = new VBCodeProvider();
				
					string[] References = {	"System.dll",
											  "System.Windows.Forms.dll",
											  "Microsoft.VisualBasic.dll",
											  "Mscorlib.dll",
											  Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath).Trim() + "\\ACR.PRIVONO.TRFileFrames.dll",
											  "Mscorlib.dll"
											};

					if (References[4].IndexOf("file:\\",0) == 0) {
						References[4] = References[4].Substring(6,References[4].Length-6);
					}


					CompilerParameters parameters = new CompilerParameters(References, EQUDLL, EqnLoadDLL);
					parameters.GenerateInMemory = EqnLoadDLL;
					parameters.TreatWarningsAsErrors = false;
					parameters.WarningLevel = 4;
					parameters.IncludeDebugInformation = false;
					parameters.OutputAssembly = EQUDLL;

					ICodeCompiler icc = provider.CreateCompiler();
					
					//Code provided by user will be run here
					if (IsCompoundline == false) {
						SourceCode = GetEquationProjectCode(EquationGUID, EquationSource, ref i);
					} else {
						SourceCode = GetCompoundlineEquationProjectCode(EquationGUID,EquationSource, ref i);
					}
					CompilerResults results = icc.CompileAssemblyFromSource(parameters, SourceCode);

					if (results.Errors.HasErrors) {
						//Show some error here as well as throw it
						string errString = FailResource + "\r\n\r\n";
						foreach (CompilerError err in results.Errors) { 
							errString += string.Format("Line {0}, Col {1}: Error {2} - {3}\r\n", err.Line-i, err.Column, err.ErrorNumber, err.ErrorText);
						}

						MessageBox.Show(errString);
						throw new Exception(errString);
					}

					if (EqnLoadDLL) { 
						// Loads the instance of equation from the assembly
						asmb = results.CompiledAssembly;
						equtype = asmb.GetType();
						returnObj=asmb.CreateInstance(strAssmName, true);
					}

					return(returnObj);
	
				} else {
					// Loads the instance of equation from the projects equation dll file
					asmb = Assembly.LoadFrom(EQUDLL);
					equtype = asmb.GetType(strAssmName, true);
					return (Activator.CreateInstance(equtype, aobjConstructorProp));
				}  
		 
			} catch(Exception ex) {
				throw ex;
			} 

		}
		public static object InstanceEquation(string GUID, string EquationGUID, string EquationSource, string FailResource, Boolean IsCompoundline, string ExecutingAssemblyLocationCFileFrame) {
			// Try to compile the Equation dynamically and create an instance of it
			// If the equation dll already exists in the temporary directory it is loaded from there instead
			const Boolean EqnLoadDLL = true;

			string EQUDLL;
			string SourceCode="";
			int i = 0;
			Assembly asmb;
			Type equtype;
			Object returnObj;
			object[] aobjConstructorProp;
			String strAssmName;

		
				
			EQUDLL = Preferences.PreferencesPath() + @"Temporary equation files\" + GUID + "Equ" + EquationGUID + ".dll";
        
			strAssmName = "Equ" + EquationGUID;

			try { 
				aobjConstructorProp = new object[0];

				if (!File.Exists(EQUDLL)) {
					VBCodeProvider provider = new VBCodeProvider();
				
					string[] References = {	"System.dll",
											  "System.Windows.Forms.dll",
											  "Microsoft.VisualBasic.dll",
											  "Mscorlib.dll",
											  ExecutingAssemblyLocationCFileFrame + "\\ACR.PRIVONO.TRFileFrames.dll",
											  "Mscorlib.dll"
											};


					CompilerParameters parameters = new CompilerParameters(References, EQUDLL, EqnLoadDLL);
					parameters.GenerateInMemory = EqnLoadDLL;
					parameters.TreatWarningsAsErrors = false;
					parameters.WarningLevel = 4;
					parameters.IncludeDebugInformation = false;
					parameters.OutputAssembly = EQUDLL;

					ICodeCompiler icc = provider.CreateCompiler();
					
					//Code provided by user will be run here
					if (IsCompoundline == false) {
						SourceCode = GetEquationProjectCode(EquationGUID, EquationSource, ref i);
					} else {
						SourceCode = GetCompoundlineEquationProjectCode(EquationGUID,EquationSource, ref i);
					}
					CompilerResults results = icc.CompileAssemblyFromSource(parameters, SourceCode);

					if (results.Errors.HasErrors) {
						//Show some error here as well as throw it
						string errString = FailResource + "\r\n\r\n";
						foreach (CompilerError err in results.Errors) { 
							errString += string.Format("Line {0}, Col {1}: Error {2} - {3}\r\n", err.Line-i, err.Column, err.ErrorNumber, err.ErrorText);
						}

						MessageBox.Show(errString);
						throw new Exception(errString);
					}



					if (EqnLoadDLL) { 
						// Loads the instance of equation from the assembly
						asmb = results.CompiledAssembly;
						equtype = asmb.GetType();
						returnObj=asmb.CreateInstance(strAssmName, true);
					}

					return(returnObj);
	
				} else {
					// Loads the instance of equation from the projects equation dll file
					asmb = Assembly.LoadFrom(EQUDLL);
					equtype = asmb.GetType(strAssmName, true);
					return (Activator.CreateInstance(equtype, aobjConstructorProp));
				}  
		 
			} catch(Exception ex) {
				throw ex;
			} 

		}
	}
}
