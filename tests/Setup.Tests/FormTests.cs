/*
 * Drives the setup window through its controls with xUnit to check the title, the labels and the
 * toggling of the install options. It also calls the form's static helpers directly: archive
 * packing with ZipFiles2, the StatusThead progress job and the registry helpers. Each form test
 * shows a fresh Form1 and looks its controls up by name through Find, which InstallTests also
 * uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Setup;
using Xunit;

// The tests share the process's current folder and registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Setup.Tests
{
  public class FormTests
  {
    /// <summary>
    /// Searches every nested container, not just the top level, and returns the first match. A
    /// missing name throws IndexOutOfRangeException on the empty result, and a wrong type throws
    /// InvalidCastException, so either one fails the calling test.
    /// </summary>
    internal static T Find<T>(Form form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true)[0];
    }

    [Fact]
    public void WindowStartsWithTitleTrialLabelAndLogo()
    {
      using(Form1 form = new Form1())
      {
        // Show raises Load, so anything set there is in place before the asserts read it.
        form.Show();
        Assert.Equal("Setup for IxneRel WPF Software", form.Text);
        Assert.Equal("QCSPCChart 3.0 for WPF Trial Version", Find<Label>(form, "QCChartVersionLabel").Text);
        Assert.NotNull(Find<PictureBox>(form, "pictureBox1").Image);
      }
    }

    [Fact]
    public void PartialInstallEnablesTheFourBoxesAndFullInstallDisablesThem()
    {
      string[] boxes = { "LibrariesCheckBox", "DocsCheckBox", "CSExamplesCheckBox", "VBExamplesCheckBox" };
      using(Form1 form = new Form1())
      {
        form.Show();
        // Partial is clicked before Full so the test sees the boxes go from enabled to disabled,
        // not just one state.
        Find<RadioButton>(form, "PartialInstallRadioButton").PerformClick();
        foreach(string box in boxes)
        {
          // The box name is the failure message, so a failing run says which box stayed disabled.
          Assert.True(Find<CheckBox>(form, box).Enabled, box);
        }
        Find<RadioButton>(form, "FullInstallRadioButton").PerformClick();
        foreach(string box in boxes)
        {
          Assert.False(Find<CheckBox>(form, box).Enabled, box);
        }
      }
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
      Form1 form = new Form1();
      form.Show();
      Find<Button>(form, "QuitButton").PerformClick();
      Assert.False(form.Visible);
    }

    [Fact]
    public void ZipFiles2NamesEntriesFromIxneRelDownAndLeavesOutVtiCnf()
    {
      string folder = InstallTests.NewFolder();
      foreach(string file in new string[] { "IxneRel/readme.txt", "IxneRel/DotNet/lib/a.dll", "IxneRel/DotNet/_vti_cnf/a.dll" })
      {
        InstallTests.Write(folder, file);
      }
      string archive = Path.Combine(folder, "QCWPFArchiveR3.dat");
      // Entry names are expected to start at the source folder's own name, use forward slashes and
      // skip any _vti_cnf folder. The list comparison is order-sensitive, so readme.txt must come
      // before the nested library file.
      Form1.ZipFiles2(Path.Combine(folder, "IxneRel"), archive, 6);
      List<string> names = new List<string>();
      using(ZipFile zip = new ZipFile(archive))
      {
        foreach(ZipEntry entry in zip)
        {
          names.Add(entry.Name);
        }
      }
      Assert.Equal(new string[] { "IxneRel/readme.txt", "IxneRel/DotNet/lib/a.dll" }, names);
    }

    [Fact]
    public void StatusThreadShowsItsFileAndEndsDone()
    {
      StatusThead job = new StatusThead();
      job.outputLabel = new Label();
      job.currentfile = "IxneRel\\DotNet\\lib\\QCChart2DWPF3.dll";
      // With one repetition, runme runs to completion on the calling thread: the label is expected
      // to show currentfile, and currentfile is then replaced by "Done".
      job.repetitions = 1;
      job.runme();
      Assert.Equal("IxneRel\\DotNet\\lib\\QCChart2DWPF3.dll", job.outputLabel.Text);
      Assert.Equal("Done", job.currentfile);

      // Turning on cross-thread checks and creating the label's handle make any direct label
      // update from another thread throw, so this half expects runme to route its update through
      // the UI thread.
      Control.CheckForIllegalCrossThreadCalls = true;
      job.outputLabel.CreateControl();
      job.currentfile = "IxneRel\\DotNet\\docs";
      Exception error = null;
      // Exceptions on the worker are caught into error so they can be asserted here rather than
      // ending the test process.
      System.Threading.Thread thread = new System.Threading.Thread(() => { try { job.runme(); } catch(Exception e) { error = e; } });
      thread.Start();
      // Pumping messages lets an update sent to this thread run; if the worker waits for the UI
      // thread, a blocking Join would never return.
      while(thread.IsAlive)
      {
        Application.DoEvents();
      }
      Assert.Null(error);
      Assert.Equal("IxneRel\\DotNet\\docs", job.outputLabel.Text);
    }

    [Fact]
    public void RegistryHelpersWriteAndReadBackValues()
    {
      RegistryKey key = Form1.GetKey("Software", @"IxneRel\Tests");
      Form1.SetValue(key, "Install Status", "Installed");
      Assert.Equal("Installed", Form1.GetValue(key, "Install Status"));
      // A missing value is expected to come back as an empty string, not null.
      Assert.Equal("", Form1.GetValue(key, "Missing"));

      // GetTest is expected to find, by section name under the HSL key, what SetValue wrote
      // through GetKey with the SOFTWARE prefix.
      Form1.SetValue(Form1.GetKey("SOFTWARE", @"HSL\Setup"), "Mode", "3");
      Assert.Equal("3", Form1.GetTest("Setup", "Mode"));
    }
  }
}
