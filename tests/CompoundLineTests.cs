using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using C1.Win.C1FlexGrid;
using Xunit;

namespace PRIVONO.Tests
{
	/// <summary>
	/// Graph > Compound lines > Add in the graph window of a data file, as the user drives it.
	/// </summary>
	[Collection("TRPublic")]
	public class CompoundLineTests : ProgramTest
	{
		public CompoundLineTests(TRPublicFixture fixture) : base(fixture)
		{
		}

		// A downloaded two-channel logger saved as a .dlf file and loaded, as GraphTests makes one.
		private CFileFrame DataFile(string name, ushort[] raw)
		{
			string status = "<Logger>\r\n<SN>4711</SN>\r\n<Name>Boiler</Name>\r\n<Type>801</Type>\r\n<SampleRate>60</SampleRate>\r\n"
				+ "<StartTime>" + new DateTime(2026, 3, 1, 8, 0, 0).ToOADate() + "</StartTime>\r\n<RangeSize>0</RangeSize>\r\n"
				+ "<Channel Number=\"0\">\r\n<Enabled>True</Enabled>\r\n<Description>Flow</Description>\r\n<ChType>1</ChType>\r\n<Equation>0</Equation>\r\n</Channel>\r\n"
				+ "<Channel Number=\"1\">\r\n<Enabled>True</Enabled>\r\n<Description>Return</Description>\r\n<ChType>1</ChType>\r\n<Equation>0</Equation>\r\n</Channel>\r\n</Logger>";
			CFileFrame frame = new CFileFrame();
			frame.SetNumberOfLoggers(1);
			frame.Logger[0].XMLStatus = status;
			Assert.True(frame.Logger[0].ParseXML(ParseOptionsKey.LoadAll));
			Assert.True(frame.InitializeEquations(0));
			frame.Logger[0].AddRawData(raw);
			frame.BuildGraphInternally = true;
			Assert.True(frame.InitializeFileFrameGraph());
			string path = m_Fixture.Folder + name;
			Assert.True(frame.Save(path), string.Join("\n", m_Errors.ToArray()));
			CFileFrame read = new CFileFrame();
			Assert.True(read.Load(new string[] { path }, false), string.Join("\n", m_Errors.ToArray()));
			Assert.True(read.InitializeFileFrameGraph());
			return read;
		}

		// Graph > Compound lines > Add (c1Command33_Click) with this equation and X0 = Flow.
		private static void AddCompoundLine(GraphForm graph, string equation)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				CompoundFrm form = Application.OpenForms.OfType<CompoundFrm>().FirstOrDefault();
				if (form == null) return;
				timer.Stop();
				form.Controls.OfType<ComboBox>().First().SelectedItem = equation;
				DataGridView sources = form.Controls.OfType<DataGridView>().First();
				sources.Rows[0].Cells[1].Value = "Line";
				sources.Rows[0].Cells[2].Value = "Boiler: Flow";
				form.Controls.OfType<Button>().First().PerformClick();
			};
			timer.Start();
			typeof(GraphForm).GetMethod("c1Command33_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph, new object[] { null, null });
			timer.Dispose();
		}

		[Fact]
		public void AClickOnTheDataTableAfterACompoundLineOfAChannelEquationHitsNoRemovedRow()
		{
			CFileFrame frame = DataFile("compound.dlf", new ushort[] { 100, 5, 300, 9, 200, 7 });
			GraphForm graph = new GraphForm(ref frame);
			try
			{
				graph.Show();
				Application.DoEvents();
				C1FlexGrid data = (C1FlexGrid)graph.Controls.Find("fgData", true).First();
				Rectangle cell = data.GetCellDisplayRectangle(2, 2, false);
				// a channel equation, not one of channel 0's compound line equations: the line
				// gets no axis and the data table is left with its header row alone
				AddCompoundLine(graph, "Pressure 5 PSI");
				Application.DoEvents();
				typeof(DataGridView).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(data, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
				Assert.Equal(1, data.Rows.Count);
			}
			finally
			{
				graph.Dispose();
			}
		}
	}
}
