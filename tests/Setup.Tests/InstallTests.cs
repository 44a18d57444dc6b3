/*
 * Runs full, partial, repeat and failing installs and uninstalls end to end through the setup
 * window. MakeArchive writes a product tree to a temporary folder and packs it with ZipFiles2 into
 * a fresh current folder, where the form finds the archive by its relative name. It then returns
 * an empty root, and Click types that root, ticks any boxes and presses a button. Results are read
 * from the files under the root, the status label and the product key in the local-machine
 * registry, which persists between tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Setup;
using Xunit;

namespace Setup.Tests
{
  public class InstallTests
  {
    const string Dll = "IxneRel/DotNet/lib/QCChart2DWPF3.dll";
    /// <summary>
    /// This file lies under the QCRTGraph folder, which a full install is expected to leave out
    /// entirely, as the Directory.Exists check in the first test shows.
    /// </summary>
    const string Skipped = "IxneRel/DotNet/QCRTGraph/Visual CSharp/Examples wpf/Form.cs";
    /// <summary>
    /// Libraries are what a partial install with only the libraries box should write; Others hold
    /// docs, examples and source that it should not.
    /// </summary>
    static readonly string[] Libraries = { Dll, "IxneRel/DotNet/lib/QCChart2DWPF3.xml", "IxneRel/DotNet/lib/QCSPCChartWPF3.dll" };
    static readonly string[] Others =
    {
      "IxneRel/DotNet/docs/QCChart2DWPFManual.pdf",
      "IxneRel/DotNet/docs/QCSPCChartWPFCompiledHelpFile.chm",
      "IxneRel/DotNet/QCChart2D/Visual Basic/Examples wpf/Form.vb",
      "IxneRel/DotNet/QCSPCChart/Visual CSharp/Examples wpf/Form.cs",
      "IxneRel/DotNet/QCSPCChart/Visual CSharp/QCSPCChartWPF3/Source.cs",
    };
    /// <summary>
    /// The first test expects ED1 to hold the trial stamp's ticks XORed with this mask, written as
    /// a decimal string; the repeat test seeds ED1 the same way.
    /// </summary>
    const long XorMask = 1357111317192329;

    internal static string NewFolder()
    {
      string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(folder);
      return folder;
    }

    // Packs a product tree with Form1.ZipFiles2 into a new current folder; returns a fresh root to install under.
    static string MakeArchive()
    {
      string tree = NewFolder();
      foreach(string file in Others)
      {
        Write(tree, file);
      }
      Write(tree, Skipped);
      foreach(string file in Libraries)
      {
        Write(tree, file);
      }
      // The library file is overwritten with a real assembly so it carries version resources; the
      // install is expected to copy its FileVersion into the Version value.
      File.Copy(typeof(ZipEntry).Assembly.Location, Path.Combine(tree, Dll), true);
      // The archive is written by relative name, so changing the current folder puts it where the
      // form later opens it; this shared state is one reason the tests run one at a time.
      Environment.CurrentDirectory = NewFolder();
      Form1.ZipFiles2(Path.Combine(tree, "IxneRel"), "QCWPFArchiveR3.dat", 6);
      // A third fresh folder is returned, so the install target starts empty and is apart from
      // both the source tree and the archive folder.
      return NewFolder();
    }

    internal static void Write(string root, string file)
    {
      string path = Path.Combine(root, file);
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      // Each file's content is its own relative path, so every file is non-empty and distinct.
      File.WriteAllText(path, file);
    }

    static void AssertInstalled(string root, bool installed, params string[] files)
    {
      foreach(string file in files)
      {
        // Comparing existence with the expected flag lets one helper check both installed and
        // absent files, naming the file on failure.
        Assert.True(File.Exists(Path.Combine(root, file)) == installed, file);
      }
    }

    /// <summary>
    /// Returns the form still open so the caller can read its status label; callers dispose it.
    /// Ticking any box first switches to partial install, since the boxes are enabled only then.
    /// </summary>
    static Form1 Click(string root, string button, params string[] ticked)
    {
      Form1 form = new Form1();
      form.Show();
      FormTests.Find<TextBox>(form, "RootDirTextBox").Text = root;
      if(ticked.Length > 0)
      {
        FormTests.Find<RadioButton>(form, "PartialInstallRadioButton").PerformClick();
        foreach(string box in ticked)
        {
          FormTests.Find<CheckBox>(form, box).Checked = true;
        }
      }
      FormTests.Find<Button>(form, button).PerformClick();
      return form;
    }

    static string Status(Form1 form)
    {
      return FormTests.Find<Label>(form, "CurrentUnzipFile").Text;
    }

    static RegistryKey ProductKey()
    {
      // CreateSubKey opens the key or creates it, so reads work even before any install has run.
      return Registry.LocalMachine.CreateSubKey(@"Software\IxneRel\QCSPCChart\WPF");
    }

    [Fact]
    public void FullInstallUnpacksStampsTheTrialAndRecordsIt()
    {
      // Removing the product key first, without throwing when it is absent, leaves no earlier ED1,
      // so the install must take today's stamp.
      Registry.LocalMachine.DeleteSubKeyTree(@"Software\IxneRel\QCSPCChart\WPF", false);
      string root = MakeArchive();
      using(Form1 form = Click(root, "InstallButton"))
      {
        Assert.Equal("Done!", Status(form));
      }
      AssertInstalled(root, true, Others);
      AssertInstalled(root, true, Libraries);
      Assert.False(Directory.Exists(Path.Combine(root, "IxneRel/DotNet/QCRTGraph")));

      string dll = Path.Combine(root, Dll);
      // new TimeSpan(0, 1, 8, 30, 930) is 1 h 8 min 30.930 s, so a run on any day expects the
      // library's write time to be today at 01:08:30.930.
      DateTime stamp = DateTime.Today.Add(new TimeSpan(0, 1, 8, 30, 930));
      Assert.Equal(stamp, File.GetLastWriteTime(dll));
      RegistryKey key = ProductKey();
      Assert.Equal("3", key.GetValue("Mode"));
      Assert.Equal(FileVersionInfo.GetVersionInfo(dll).FileVersion, key.GetValue("Version"));
      Assert.Equal((stamp.Ticks ^ XorMask).ToString(), key.GetValue("ED1"));
      Assert.NotNull(key.GetValue("Install Date"));
      Assert.Equal("Installed", key.GetValue("Install Status"));
    }

    [Fact]
    public void RepeatInstallKeepsTheEarlierTrialDate()
    {
      // Mode and ED1 are seeded with a stamp 20 days back at the same time of day to look like an
      // earlier install. The new install is expected to reuse that stamp for the library and leave
      // ED1 unchanged.
      DateTime earlier = DateTime.Today.AddDays(-20).Add(new TimeSpan(0, 1, 8, 30, 930));
      RegistryKey key = ProductKey();
      key.SetValue("Mode", "3");
      key.SetValue("ED1", (earlier.Ticks ^ XorMask).ToString());
      string root = MakeArchive();
      Click(root, "InstallButton").Dispose();
      Assert.Equal(earlier, File.GetLastWriteTime(Path.Combine(root, Dll)));
      Assert.Equal((earlier.Ticks ^ XorMask).ToString(), ProductKey().GetValue("ED1"));
    }

    [Fact]
    public void PartialInstallLeavesOutTheUntickedKinds()
    {
      string root = MakeArchive();
      // Only the libraries box is ticked, so docs, examples and source under Others must stay
      // absent.
      Click(root, "InstallButton", "LibrariesCheckBox").Dispose();
      AssertInstalled(root, true, Libraries);
      AssertInstalled(root, false, Others);
    }

    [Fact]
    public void UninstallInAFreshStartRemovesTheProductUnderTheTypedRoot()
    {
      string root = MakeArchive();
      Click(root, "InstallButton").Dispose();
      // A new window runs the uninstall, so it has to work from the typed root alone, without
      // state left by the installing window.
      using(Form1 form = Click(root, "UninstallButton"))
      {
        Assert.Equal("Done!", Status(form));
      }
      AssertInstalled(root, false, Others);
      AssertInstalled(root, false, Libraries);
      Assert.Equal("UnInstalled", ProductKey().GetValue("Install Status"));
    }

    [Fact]
    public void SourceCodeEditionExtractsOnlyTheLibrarySources()
    {
      string root = MakeArchive();
      // The uninstall click runs on a root where nothing was installed. Every file found
      // afterwards therefore comes from the direct SourceCodeReadZipFile call, which reads the
      // archive from the current folder.
      using(Form1 form = Click(root, "UninstallButton"))
      {
        form.SourceCodeReadZipFile("QCWPFArchiveR3.dat");
        Assert.Equal("Done!", Status(form));
      }
      AssertInstalled(root, true, Libraries);
      // Of Others, only the source file at index 4 is expected, beside the libraries.
      AssertInstalled(root, true, Others[4]);
      AssertInstalled(root, false, Others[0], Others[1], Others[2], Others[3]);
    }

    [Fact]
    public void AFileThatCannotBeWrittenShowsWriteFailure()
    {
      string root = MakeArchive();
      // Pre-creating the XML file and holding it open with FileShare.None makes the write to it
      // fail. Both the install button and the direct source extraction are expected to report the
      // same status.
      Write(root, Libraries[1]);
      using(new FileStream(Path.Combine(root, Libraries[1]), FileMode.Open, FileAccess.Read, FileShare.None))
      using(Form1 form = Click(root, "InstallButton"))
      {
        Assert.Equal("Write Failure!", Status(form));
        form.SourceCodeReadZipFile("QCWPFArchiveR3.dat");
        Assert.Equal("Write Failure!", Status(form));
      }
    }

    [Fact]
    public void ArchiveWithAnotherPasswordFails()
    {
      Environment.CurrentDirectory = NewFolder();
      // The single entry is encrypted with a different password. Install is expected to show
      // Password Failure! and keep the window open, and the direct source extraction is expected
      // to show the same status.
      using(ZipOutputStream s = new ZipOutputStream(File.Create("QCWPFArchiveR3.dat")))
      {
        s.Password = "another";
        s.PutNextEntry(new ZipEntry("IxneRel/DotNet/lib/QCChart2DWPF3.xml"));
        byte[] data = Encoding.ASCII.GetBytes("readme");
        s.Write(data, 0, data.Length);
      }
      using(Form1 form = Click(NewFolder(), "InstallButton"))
      {
        Assert.Equal("Password Failure!", Status(form));
        Assert.True(form.Visible);
      }
      using(Form1 form = Click(NewFolder(), "UninstallButton"))
      {
        form.SourceCodeReadZipFile("QCWPFArchiveR3.dat");
        Assert.Equal("Password Failure!", Status(form));
      }
    }
  }
}
