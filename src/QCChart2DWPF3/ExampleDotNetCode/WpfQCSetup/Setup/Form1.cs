/*
 * A Windows Forms installer that extracts a password-protected zip archive under a user-chosen
 * root directory and records the install in a registry key under HKEY_LOCAL_MACHINE\Software. The
 * Install handler runs these steps in order: it normalizes the root path, opens the product's
 * registry key and checks registry values and an existing library file for an earlier trial. It
 * then extracts the archive, filtering entries by productCode, licenseMode and the partial-install
 * checkboxes, stamps the library file's write time and writes mode, version and date values.
 * Uninstall deletes a fixed list of folders and files for the current product and marks the
 * registry status. Extraction runs inside the click handler on the UI thread, so status text
 * reaches the screen only because DisplayStatus forces a repaint. The fields licenseMode and
 * productCode pick the extraction routine, the entry filters and the registry key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.Win32;


namespace Setup
{
  /// <summary>
  /// Summary description for Form1.
  /// </summary>
  public class Form1 : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.GroupBox groupBox1;
    /// <summary>
    /// Set by either extraction routine when SharpZipLib reports "Invalid password". It takes
    /// priority over every other final status, and RedistributableReadZipFile reads it as well.
    /// </summary>
    private bool passwordFailure = false;
    /// <summary>
    /// Holds the result of CheckForPreviousTrialInstall, computed in the Install handler before
    /// extraction.
    /// </summary>
    private bool previousTrialInstall = false;
    public const string FileRevision = "3.0.0.1";
    /// <summary>
    /// Indexes productCodeStrings (16 entries) and regkeys (5 entries). Install and Uninstall index
    /// regkeys with it, so a value above 4 throws IndexOutOfRangeException there.
    /// </summary>
    private int productCode = QCSPCChartProduct;  // 3 for SPC, 2 for RTGraph, 1 for Chart
    /// <summary>
    /// Indexes licenseModeStrings, so it must stay in 0..2. It also selects the extraction routine
    /// in ReadZipFile and gates the trial-date logic.
    /// </summary>
    private int licenseMode = 0; // 0 for trial, 1 for developer, 2 for source code
    public const int TrialMode = 0;
    public const int DeveloperMode = 1;
    public const int SourceCodeMode = 2;

    /// <summary>
    /// Numeric codes stored as the registry "Mode" value. CheckForPreviousTrialInstall treats any
    /// parsed number outside these three as a trial.
    /// </summary>
    public const int TrialModeCode = 3;
    public const int DeveloperModeCode = 53;
    public const int SourceCodeModeCode = 97;

    /// <summary>
    /// GetLicenseMode compares these strings against the first line of the setup file.
    /// </summary>
    public const string TrialModeGUID = "B0F42E38-8267-11DB-803F-E8B255D89593";
    public const string DeveloperModeGUID = "FA59A8A0-8267-11DB-9302-14B355D89593";
    public const string SourceCodeModeGUID = "03CF5FCE-8268-11DB-ACDE-17B355D89593";

    public const int QCChart2DProduct = 1;
    public const int QCRTGraphProduct = 2;
    public const int QCSPCChartProduct = 3;
    public const int QCMatPackProduct = 4;

    /// <summary>
    /// Besides counting days, SetCreationTime uses it as the seconds field and adds it to
    /// millisecondOffset, so a first trial install is stamped 01:08:30.930 on the current day.
    /// </summary>
    const int trialDuration = 30; // in days

    const int millisecondOffset = 900;
    /// <summary>
    /// XORed with DateTime ticks to form the stored "ED1" value. Applying the same XOR again
    /// restores the ticks, which is what CheckForPreviousTrialInstall does.
    /// </summary>
    const long xorMask = 1357111317192329;

    string setupFileName = "SetupGuid.txt";
    /// <summary>
    /// Starts as the current time XOR xorMask in the Install handler. SetCreationTime overwrites it
    /// when the library file exists, and the final value is written to "ED1".
    /// </summary>
    long encryptedDate = 0;
    /// <summary>
    /// Filled by CheckForPreviousTrialInstall, from the decoded "ED1" value or the library file's
    /// write time. SetCreationTime reuses it so a repeated trial install keeps its first timestamp.
    /// </summary>
    DateTime trialPreviousFileCreationDate = DateTime.Now;
    bool trialPreviousFileFound = false;

public static bool debugMode = false;

    /// <summary>
    /// Indexed by licenseMode; the leading space separates it from the product name in the version
    /// label.
    /// </summary>
    string [] licenseModeStrings = {" Trial Version" ," Developer Version"," Source Code"};

    string[] productCodeStrings = {"", "QCChart2D 3.0 for WPF", "QCRTGraph 3.0 for WPF", "QCSPCChart 3.0 for WPF", "QCMatPack for WPF","","","","","","","","","","","All IxneRel WPF Products" };
    /// <summary>
    /// Subkey paths below HKLM\Software, indexed by productCode. Index 0 is empty.
    /// </summary>
    string[] regkeys = {"", @"IxneRel\QCChart2D\WPF", @"IxneRel\QCRTGraph\WPF", @"IxneRel\QCSPCChart\WPF", @"IxneRel\QCMatPack\WPF" };

    /// <summary>
    /// SetRootDir replaces this with the text box value, always ending in a separator. Entry names
    /// are appended to it directly, so the separator is required.
    /// </summary>
    private string InstallRootDir = "c:\\";
    /// <summary>
    /// A relative name, so the archive is looked up in the process's current working directory.
    /// </summary>
    private string InstallFilename = "QCWPFArchiveR3.dat";

    
    /// <summary>
    /// The status text shared by the extraction, install and uninstall code and passed to
    /// DisplayStatus.
    /// </summary>
    string currentFile="";

    private System.Windows.Forms.Label QCChartVersionLabel;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.TextBox CompanyTextBox;
    private System.Windows.Forms.TextBox NameTextBox;
    private System.Windows.Forms.Button InstallButton;
    private System.Windows.Forms.Button QuitButton;
    private System.Windows.Forms.CheckBox CSExamplesCheckBox;
    private System.Windows.Forms.CheckBox VBExamplesCheckBox;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label CurrentUnzipFile;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox RootDirTextBox;
    private System.Windows.Forms.RadioButton PartialInstallRadioButton;
    private System.Windows.Forms.RadioButton FullInstallRadioButton;
    private System.Windows.Forms.CheckBox DocsCheckBox;
    private System.Windows.Forms.CheckBox LibrariesCheckBox;
    private System.Windows.Forms.Button UninstallButton;
    private Thread thread;
    private StatusThead myJob;
    /// <summary>
    /// Both extraction routines assign this to ZipInputStream.Password before reading any entry.
    /// </summary>
    private String zipPassword = "qn5";

    private System.ComponentModel.IContainer components;

    public Form1()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Builds the heading from the two tables. For example, productCode 3 with licenseMode 0
      // gives the name at index 3 followed by " Trial Version".
      QCChartVersionLabel.Text = productCodeStrings[productCode] + licenseModeStrings[licenseMode];
    }
    /// <summary>
    /// Reads the first line of the setup file in the working directory. It returns DeveloperMode or
    /// SourceCodeMode on an exact GUID match and TrialMode otherwise, including when the file is
    /// missing or cannot be opened.
    /// </summary>
    int GetLicenseMode()
    {
      string tmpname;
      tmpname = setupFileName;
      int mode = TrialMode;



      string valstr;

      if (File.Exists(tmpname)) 
      {
        StreamReader sr=null;
        try
        {
          sr = new StreamReader(tmpname);
        }
        catch(IOException e)
        {
          return mode;
        }
        valstr = sr.ReadLine();
        if(valstr.CompareTo(DeveloperModeGUID)==0)
        {
          mode = DeveloperMode;
        }
        else if(valstr.CompareTo(SourceCodeModeGUID)==0)
        {
          mode = SourceCodeMode;
        }
      }
      return mode;
    }
    /// <summary>
    /// The lock serializes writers to the label. Update() repaints at once, because the message
    /// loop is blocked while extraction runs.
    /// </summary>
    private void DisplayStatus(string status)
    {
      lock(this)
      {
        CurrentUnzipFile.Text = status;
        CurrentUnzipFile.Update();
      }
    }


    /// <summary>
    /// ticksPerDay is 24*60*60*10,000,000. Integer division truncates, so 36 hours after refTime
    /// gives day 1.
    /// </summary>
    private long GetCurrentDay()
    {
      long ticksPerDay = 864000000000;
      DateTime refTime = new DateTime(2000,1,1);
      DateTime tRef = DateTime.Now;
      return (tRef.Ticks - refTime.Ticks)/ticksPerDay;
    }


    /// <summary>
    /// Writes every file under DirectoryToZip, recursively, into a new archive at the given
    /// compression level. Finish writes the archive's central directory before Close releases the
    /// file.
    /// </summary>
    public static void ZipFiles2(string DirectoryToZip, string ZippedFile, int CompressionLevel)
    {
       //  Depending on the directory this could be very large and would require more attention
       //  in a commercial package.

      string[] filenames = Directory.GetFiles(DirectoryToZip);
      
      ZipOutputStream s = new ZipOutputStream(File.Create(ZippedFile));
      
    
      s.SetLevel(CompressionLevel);
      ProcessDirectory(s, DirectoryToZip);
      
      s.Finish();
      s.Close();
    }

    /// <summary>
    /// Walks the tree depth first, adding a folder's files before its subfolders. Any subfolder
    /// whose path contains "_vti_cnf" is skipped together with everything below it.
    /// </summary>
    public static void ProcessDirectory(ZipOutputStream s, string targetDirectory) 
    {
      // Process the files
      string[] fileEntries = Directory.GetFiles(targetDirectory);
      foreach ( string fileName in fileEntries )
        ProcessFile(s, fileName);

      string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
      foreach(string subdirectory in subdirectoryEntries)
      {
        if(subdirectory.IndexOf("_vti_cnf") < 0)
          ProcessDirectory(s, subdirectory);
      }
    }
    /// <summary>
    /// Reads the whole file into memory and stores it as one entry. The CRC and size are set before
    /// PutNextEntry so the entry header carries them.
    /// </summary>
    public static void ProcessFile(ZipOutputStream s, string file)
    {
      Crc32 crc = new Crc32();

      FileStream fs=File.OpenRead(file);

      byte[] buffer=new byte[fs.Length];
      fs.Read(buffer, 0, buffer.Length);
      // The entry name is the path from the first occurrence of this folder name onward, so the
      // archive holds paths relative to the folder above it. A path without it gives -1, and
      // Substring then throws ArgumentOutOfRangeException.
      int qcindx = file.IndexOf("IxneRel");
      ZipEntry entry;
      entry = new ZipEntry(file.Substring(qcindx));
      entry.DateTime = DateTime.Now;
      entry.Size = fs.Length;

      fs.Close();
      
      crc.Reset();
      crc.Update(buffer);

      entry.Crc  = crc.Value;

      
      
      s.PutNextEntry(entry);
      s.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Extracts entries one at a time until GetNextEntry returns null or a password error ends the
    /// loop. A write error on one file is remembered, and extraction carries on with the next
    /// entry.
    /// </summary>
    public void DeveloperReadZipFile(string sourcefile)
    {
        int size = 65536;

        ZipInputStream s = new ZipInputStream(File.OpenRead(sourcefile));

        bool skipEntry;
        bool reading = true;
        bool writeFailure = false;

        // The password must be set before the first GetNextEntry, since decryption starts with
        // that call.
        s.Password = this.zipPassword;

        while(reading)
        {
        //get the next item to unzip

          ZipEntry theEntry;
          try
          {
            theEntry = s.GetNextEntry();
          }
          catch(ZipException e)
          {
            // Only the "Invalid password" message stops the loop. Any other ZipException just
            // retries GetNextEntry.
            if(e.Message.Equals("Invalid password"))
            {
              passwordFailure = true;
              reading = false;
            }
            continue;
          }

          // A null entry marks the end of the archive.
          if(theEntry == null)
          {
            reading = false;
            continue;
          }


	        int count = size;
	        byte[] data = new byte[size];
          // The entry's folder with '/' turned into '\' and prefixed with the root. For example,
          // root "c:\" and entry "A/B/x.dll" give "c:\A\B".
          string tmppath = this.InstallRootDir + Path.GetDirectoryName(theEntry.Name).Replace('/', '\\');

          skipEntry = false;

          // The four product filters drop entries of the other product lines. QCChart2DProduct
          // drops both the RTGraph and SPC names, QCRTGraphProduct drops SPC, QCSPCChartProduct
          // drops RTGraph, and QCMatPackProduct drops nothing.
          if(productCode == QCChart2DProduct)
          {
            if(theEntry.Name.IndexOf("QCRTGraph") >= 0)
            {
              continue;
            }
          }
          if(productCode == QCChart2DProduct)
          {
            if(theEntry.Name.IndexOf("QCSPCChart") >= 0)
            {
              continue;
            }
          }
          if(productCode == QCRTGraphProduct)
          {
            if(theEntry.Name.IndexOf("QCSPCChart") >= 0)
            {
              continue;
            }
          }
          if(productCode == QCSPCChartProduct)
          {
            if(theEntry.Name.IndexOf("QCRTGraph") >= 0)
            {
              continue;
            }
          }
          //Select a custom data directory
          if(PartialInstallRadioButton.Checked == true)
          {
            // Only in partial install does each unchecked box exclude entries whose folder
            // contains its fragment. The test is a substring match, so deeper subfolders are
            // excluded too. In full install the boxes are ignored.
            if((LibrariesCheckBox.Checked == false) 
              && (tmppath.IndexOf(@"\DotNet\lib") >= 0))
            {
              skipEntry = true;
            }
            if((DocsCheckBox.Checked == false) 
              && (tmppath.IndexOf(@"\DotNet\docs") >= 0))
            {
              skipEntry = true;
            }
            if((CSExamplesCheckBox.Checked == false) 
              && (tmppath.IndexOf(@"\Visual CSharp") >= 0))
            {
              skipEntry = true;
            }
            if((VBExamplesCheckBox.Checked == false) 
              && (tmppath.IndexOf(@"\Visual Basic") >= 0))
            {
              skipEntry = true;
            }
          }

          // The target folder is created on demand before the file is opened, because FileStream
          // does not create missing folders.
          if(skipEntry == false)
          {
        //Create directory if it does not exist
          if(Directory.Exists(tmppath) == false)
          {
		        Directory.CreateDirectory(tmppath);
          }

        //"Unzip" the data to a file
	        String filename = this.InstallRootDir + theEntry.Name;

          try
          {
            FileStream streamWriter;

            try
            {
		          // FileMode.Create overwrites an existing file. An access-denied error, for
		          // example on a read-only file, skips the entry without marking a failure.
		          streamWriter = new FileStream(filename,FileMode.Create,FileAccess.Write);
            }
            catch(UnauthorizedAccessException)
            {
              continue;
            }

            while (true) 
            {
              // Copies the entry in 64 KB chunks until Read returns 0 at the end of the entry's
              // data.
              count = s.Read(data, 0, data.Length);
              if (count <= 0) 
              {
                break;
              }
              streamWriter.Write(data, 0, count);
            }
  		
            streamWriter.Close();

					  // The file name is shown only after the file has been fully written.
					  currentFile = "Unzipping - " + filename;
            DisplayStatus(currentFile);
          }
          catch(IOException)
          {
            writeFailure = true;
          }
          catch(ZipException e)
          {
            if(e.Message.Equals("Invalid password"))
            {
              passwordFailure = true;
              reading = false;
            }
            continue;
          }
      }
        }
        s.Close();
        // Final status priority: a password failure beats a write failure, which beats success.
        if(passwordFailure == true)
        {
          currentFile = "Password Failure!";
        }
        else if(writeFailure == true)
        {
          currentFile = "Write Failure!";
        }
        else
        {
          currentFile = "Done!";
        }
        DisplayStatus(currentFile);
    }
    /// <summary>
    /// Reads nothing from the archive. It only sets currentFile from passwordFailure and does not
    /// display it.
    /// </summary>
    public void RedistributableReadZipFile(string sourcefile)
    {
      if(passwordFailure == true)
      {
        currentFile = "Password Failure!";
      }
      else
      {
        currentFile = "Done!";
      }
    }
    /// <summary>
    /// Source-code extraction. It differs from DeveloperReadZipFile in three ways: entries are
    /// excluded by default, the partial-install boxes are ignored, and the status is shown before
    /// each file is copied.
    /// </summary>
    public void SourceCodeReadZipFile(string sourcefile)
    {
        int size = 65536;

        ZipInputStream s = new ZipInputStream(File.OpenRead(sourcefile));
        s.Password = this.zipPassword;

        bool skipEntry = true;
        bool reading = true;
        bool writeFailure = false;

        // Shown first because a long run of excluded entries may pass before any file is written.
        currentFile = "Searching...";
        DisplayStatus(currentFile);


        while(reading)
        {
        //get the next item to unzip

          ZipEntry theEntry;
          
          try
          {
            theEntry = s.GetNextEntry();
          }
          catch(ZipException e)
          {
            if(e.Message.Equals("Invalid password"))
            {
              passwordFailure = true;
              reading = false;
            }
            continue;
          }
          if(theEntry == null)
          {
            reading = false;
            continue;
          }

	      int count = size;
	      byte[] data = new byte[size];
          string tmppath = this.InstallRootDir + Path.GetDirectoryName(theEntry.Name);
          // Reset for each entry, so an entry is written only if one of the name tests below
          // clears it.
          skipEntry = true;

          if(productCode == QCChart2DProduct)
          {
            if(theEntry.Name.IndexOf("QCRTGraph") >= 0)
            {
              continue;
            }
          }
          if(productCode == QCChart2DProduct)
          {
            if(theEntry.Name.IndexOf("QCSPCChart") >= 0)
            {
              continue;
            }
          }
          if(productCode == QCRTGraphProduct)
          {
            if(theEntry.Name.IndexOf("QCSPCChart") >= 0)
            {
              continue;
            }
          }
          if(productCode == QCSPCChartProduct)
          {
            if(theEntry.Name.IndexOf("QCRTGraph") >= 0)
            {
              continue;
            }
          }
          // The first marker admits entries for every product. The two tests after it admit
          // product-specific source folders only when productCode matches.
          if(theEntry.Name.IndexOf("QCChart2DWPF3") >= 0)
          {
            skipEntry = false;
          }
          if(theEntry.Name.IndexOf("QCChart2DWPF3") >= 0)
          {
            skipEntry = false;
          }

          if((productCode == QCRTGraphProduct) && (theEntry.Name.IndexOf("QCRTGraphWPF3") >= 0))
          {
            skipEntry = false;
          }
          if((productCode == QCSPCChartProduct) && (theEntry.Name.IndexOf("QCSPCChartWPF3") >= 0))
          {
            skipEntry = false;
          }

          if(skipEntry == false)
          {
            //Create directory if it does not exist
            if(Directory.Exists(tmppath) == false)
            {
		          Directory.CreateDirectory(tmppath);
            }

	          String filename = this.InstallRootDir + theEntry.Name;

            try
            {
              FileStream streamWriter;

              try 
              {
		            streamWriter = new FileStream(filename,FileMode.Create,FileAccess.Write);
              }
              catch(UnauthorizedAccessException)
              {
                continue;
              }

              // Unlike the developer routine, the status is updated before copying, so a failed
              // copy still leaves this file name displayed.
              currentFile = "Unzipping - " + filename;
              DisplayStatus(currentFile);

              while (true) 
              {
        			  count = s.Read(data, 0, data.Length);

                if (count <= 0) 
                {
                  break;
                }

                streamWriter.Write(data, 0, count);
              }
  		
              streamWriter.Close();
            }
            catch(IOException)
            {
              writeFailure = true;
            }
            catch(ZipException e)
            {
              if(e.Message.Equals("Invalid password"))
              {
                passwordFailure = true;
                reading = false;
              }
              continue;
            }
  			}
        }
        s.Close();

        if(passwordFailure == true)
        {
          currentFile = "Password Failure!";
        }
        else if(writeFailure == true)
        {
          currentFile = "Write Failure!";
        }
        else
        {
          currentFile = "Done!";
        }
        DisplayStatus(currentFile);
    }
    /// <summary>
    /// Trial and developer modes both use DeveloperReadZipFile, and SourceCodeMode uses
    /// SourceCodeReadZipFile. Any other licenseMode extracts nothing.
    /// </summary>
    public void ReadZipFile(string sourcefile)
    {
      if(licenseMode == TrialMode)
      {
        DeveloperReadZipFile(sourcefile);                  
      }
      else if(licenseMode == DeveloperMode)
      {
        DeveloperReadZipFile(sourcefile);                  
      }
      else if(licenseMode == SourceCodeMode)
      {
        SourceCodeReadZipFile(sourcefile);
      }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.QCChartVersionLabel = new System.Windows.Forms.Label();
      this.NameTextBox = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.CompanyTextBox = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.VBExamplesCheckBox = new System.Windows.Forms.CheckBox();
      this.PartialInstallRadioButton = new System.Windows.Forms.RadioButton();
      this.FullInstallRadioButton = new System.Windows.Forms.RadioButton();
      this.DocsCheckBox = new System.Windows.Forms.CheckBox();
      this.CSExamplesCheckBox = new System.Windows.Forms.CheckBox();
      this.LibrariesCheckBox = new System.Windows.Forms.CheckBox();
      this.InstallButton = new System.Windows.Forms.Button();
      this.QuitButton = new System.Windows.Forms.Button();
      this.label6 = new System.Windows.Forms.Label();
      this.CurrentUnzipFile = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.RootDirTextBox = new System.Windows.Forms.TextBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.UninstallButton = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      //
      // QCChartVersionLabel
      //
      this.QCChartVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.QCChartVersionLabel.Location = new System.Drawing.Point(16, 104);
      this.QCChartVersionLabel.Name = "QCChartVersionLabel";
      this.QCChartVersionLabel.Size = new System.Drawing.Size(504, 24);
      this.QCChartVersionLabel.TabIndex = 0;
      this.QCChartVersionLabel.Text = "Developers One Year Subscription";
      //
      // NameTextBox
      //
      this.NameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.NameTextBox.Location = new System.Drawing.Point(120, 168);
      this.NameTextBox.Name = "NameTextBox";
      this.NameTextBox.Size = new System.Drawing.Size(224, 26);
      this.NameTextBox.TabIndex = 1;
      //
      // label2
      //
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label2.Location = new System.Drawing.Point(40, 176);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(56, 16);
      this.label2.TabIndex = 2;
      this.label2.Text = "Name";
      //
      // label3
      //
      this.label3.Location = new System.Drawing.Point(120, 144);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(80, 16);
      this.label3.TabIndex = 3;
      this.label3.Text = "First";
      //
      // label4
      //
      this.label4.Location = new System.Drawing.Point(264, 144);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(80, 16);
      this.label4.TabIndex = 5;
      this.label4.Text = "Last";
      //
      // label5
      //
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label5.Location = new System.Drawing.Point(32, 216);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(72, 24);
      this.label5.TabIndex = 6;
      this.label5.Text = "Company";
      //
      // CompanyTextBox
      //
      this.CompanyTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.CompanyTextBox.Location = new System.Drawing.Point(120, 208);
      this.CompanyTextBox.Name = "CompanyTextBox";
      this.CompanyTextBox.Size = new System.Drawing.Size(224, 26);
      this.CompanyTextBox.TabIndex = 7;
      //
      // groupBox1
      //
      this.groupBox1.Controls.Add(this.VBExamplesCheckBox);
      this.groupBox1.Controls.Add(this.PartialInstallRadioButton);
      this.groupBox1.Controls.Add(this.FullInstallRadioButton);
      this.groupBox1.Controls.Add(this.DocsCheckBox);
      this.groupBox1.Controls.Add(this.CSExamplesCheckBox);
      this.groupBox1.Controls.Add(this.LibrariesCheckBox);
      this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.groupBox1.Location = new System.Drawing.Point(32, 256);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(480, 136);
      this.groupBox1.TabIndex = 8;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Installation Directions";
      //
      // VBExamplesCheckBox
      //
      this.VBExamplesCheckBox.Enabled = false;
      this.VBExamplesCheckBox.Location = new System.Drawing.Point(368, 72);
      this.VBExamplesCheckBox.Name = "VBExamplesCheckBox";
      this.VBExamplesCheckBox.Size = new System.Drawing.Size(96, 48);
      this.VBExamplesCheckBox.TabIndex = 6;
      this.VBExamplesCheckBox.Text = "Install VB Examples";
      //
      // PartialInstallRadioButton
      //
      this.PartialInstallRadioButton.Location = new System.Drawing.Point(160, 24);
      this.PartialInstallRadioButton.Name = "PartialInstallRadioButton";
      this.PartialInstallRadioButton.Size = new System.Drawing.Size(112, 32);
      this.PartialInstallRadioButton.TabIndex = 5;
      this.PartialInstallRadioButton.Text = "Partial Install";
      this.PartialInstallRadioButton.CheckedChanged += new System.EventHandler(this.PartialInstallRadioButton_CheckedChanged);
      //
      // FullInstallRadioButton
      //
      this.FullInstallRadioButton.Checked = true;
      this.FullInstallRadioButton.Location = new System.Drawing.Point(24, 24);
      this.FullInstallRadioButton.Name = "FullInstallRadioButton";
      this.FullInstallRadioButton.Size = new System.Drawing.Size(112, 32);
      this.FullInstallRadioButton.TabIndex = 4;
      this.FullInstallRadioButton.TabStop = true;
      this.FullInstallRadioButton.Text = "Full Install";
      this.FullInstallRadioButton.CheckedChanged += new System.EventHandler(this.FullInstallRadioButton_CheckedChanged);
      //
      // DocsCheckBox
      //
      this.DocsCheckBox.Enabled = false;
      this.DocsCheckBox.Location = new System.Drawing.Point(120, 72);
      this.DocsCheckBox.Name = "DocsCheckBox";
      this.DocsCheckBox.Size = new System.Drawing.Size(120, 48);
      this.DocsCheckBox.TabIndex = 3;
      this.DocsCheckBox.Text = "Install Documentation";
      //
      // CSExamplesCheckBox
      //
      this.CSExamplesCheckBox.Enabled = false;
      this.CSExamplesCheckBox.Location = new System.Drawing.Point(256, 72);
      this.CSExamplesCheckBox.Name = "CSExamplesCheckBox";
      this.CSExamplesCheckBox.Size = new System.Drawing.Size(104, 48);
      this.CSExamplesCheckBox.TabIndex = 2;
      this.CSExamplesCheckBox.Text = "Install C# Examples";
      //
      // LibrariesCheckBox
      //
      this.LibrariesCheckBox.Enabled = false;
      this.LibrariesCheckBox.Location = new System.Drawing.Point(16, 72);
      this.LibrariesCheckBox.Name = "LibrariesCheckBox";
      this.LibrariesCheckBox.Size = new System.Drawing.Size(88, 48);
      this.LibrariesCheckBox.TabIndex = 1;
      this.LibrariesCheckBox.Text = "Install Libraries";
      //
      // InstallButton
      //
      this.InstallButton.BackColor = System.Drawing.SystemColors.Control;
      this.InstallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.InstallButton.Location = new System.Drawing.Point(192, 544);
      this.InstallButton.Name = "InstallButton";
      this.InstallButton.Size = new System.Drawing.Size(88, 32);
      this.InstallButton.TabIndex = 9;
      this.InstallButton.Text = "Install";
      this.InstallButton.UseVisualStyleBackColor = false;
      this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
      //
      // QuitButton
      //
      this.QuitButton.BackColor = System.Drawing.SystemColors.ControlLight;
      this.QuitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.QuitButton.Location = new System.Drawing.Point(424, 544);
      this.QuitButton.Name = "QuitButton";
      this.QuitButton.Size = new System.Drawing.Size(96, 32);
      this.QuitButton.TabIndex = 10;
      this.QuitButton.Text = "Exit";
      this.QuitButton.UseVisualStyleBackColor = false;
      this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
      //
      // label6
      //
      this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label6.Location = new System.Drawing.Point(24, 456);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(80, 16);
      this.label6.TabIndex = 11;
      this.label6.Text = "Status";
      this.label6.Click += new System.EventHandler(this.label6_Click);
      //
      // CurrentUnzipFile
      //
      this.CurrentUnzipFile.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.CurrentUnzipFile.Location = new System.Drawing.Point(24, 480);
      this.CurrentUnzipFile.Name = "CurrentUnzipFile";
      this.CurrentUnzipFile.Size = new System.Drawing.Size(496, 56);
      this.CurrentUnzipFile.TabIndex = 12;
      //
      // label7
      //
      this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label7.Location = new System.Drawing.Point(24, 408);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(104, 40);
      this.label7.TabIndex = 13;
      this.label7.Text = "Root of Installation Path";
      //
      // RootDirTextBox
      //
      this.RootDirTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.RootDirTextBox.Location = new System.Drawing.Point(136, 408);
      this.RootDirTextBox.Name = "RootDirTextBox";
      this.RootDirTextBox.Size = new System.Drawing.Size(288, 22);
      this.RootDirTextBox.TabIndex = 14;
      this.RootDirTextBox.Text = "c:\\";
      //
      // pictureBox1
      //
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(8, 8);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(496, 64);
      this.pictureBox1.TabIndex = 15;
      this.pictureBox1.TabStop = false;
      //
      // UninstallButton
      //
      this.UninstallButton.BackColor = System.Drawing.SystemColors.Control;
      this.UninstallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.UninstallButton.Location = new System.Drawing.Point(304, 544);
      this.UninstallButton.Name = "UninstallButton";
      this.UninstallButton.Size = new System.Drawing.Size(88, 32);
      this.UninstallButton.TabIndex = 16;
      this.UninstallButton.Text = "Uninstall";
      this.UninstallButton.UseVisualStyleBackColor = false;
      this.UninstallButton.Click += new System.EventHandler(this.UninstallButton_Click);
      //
      // Form1
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ClientSize = new System.Drawing.Size(528, 581);
      this.Controls.Add(this.UninstallButton);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.RootDirTextBox);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.CurrentUnzipFile);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.QuitButton);
      this.Controls.Add(this.InstallButton);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.CompanyTextBox);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.NameTextBox);
      this.Controls.Add(this.QCChartVersionLabel);
      this.Name = "Form1";
      this.Text = "Setup for IxneRel WPF Software";
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main() 
    {
      // Runs the form's message loop until the form closes or Application.Exit is called.
      // STAThread is required by Windows Forms.
      Application.Run(new Form1());
    }
    /// <summary>
    /// Trims the text box value and adds a backslash unless it already ends in '\' or '/'. For
    /// example, " d:\tools " becomes "d:\tools\", and an empty box becomes "\". The result is
    /// written back so the user sees the path actually used.
    /// </summary>
    void SetRootDir()
    {
      string rootdirpath = this.RootDirTextBox.Text;
      rootdirpath = rootdirpath.Trim();

      //Add delimiter to path
      int len = rootdirpath.Length;
      if((len == 0)
        ||((rootdirpath[len-1] != '\\')
        &&(rootdirpath[len-1] != '/')))
      {
        rootdirpath += "\\";
      }
      this.InstallRootDir = rootdirpath;

      this.RootDirTextBox.Text = this.InstallRootDir;
      this.RootDirTextBox.Update();
    }


    /// <summary>
    /// Switching radio buttons raises CheckedChanged on both buttons, so this handler and the next
    /// one each run. Partial install enables the component checkboxes.
    /// </summary>
    private void PartialInstallRadioButton_CheckedChanged(object sender, System.EventArgs e)
    {
      this.LibrariesCheckBox.Enabled	= true;
      this.DocsCheckBox.Enabled	= true;
		  this.CSExamplesCheckBox.Enabled = true;
      this.VBExamplesCheckBox.Enabled = true;
    }

    /// <summary>
    /// Full install disables the component checkboxes. Their checked state is kept but ignored
    /// during extraction.
    /// </summary>
    private void FullInstallRadioButton_CheckedChanged(object sender, System.EventArgs e)
    {
      this.LibrariesCheckBox.Enabled	= false;
      this.DocsCheckBox.Enabled	= false;
		  this.CSExamplesCheckBox.Enabled = false;
      this.VBExamplesCheckBox.Enabled = false;
    }

    /// <summary>
    /// An overload taking a file name. It only tries to open a StreamReader on the file and returns
    /// early if that throws IOException.
    /// </summary>
    private void FullInstallRadioButton_CheckedChanged(string filename)
    {
      StreamReader textReader=null;
      try
      {
			  textReader = new StreamReader(filename);
      }
      catch(IOException e)
      {
        return;
      }
    }
    /// <summary>
    /// Picks the timestamp to stamp on the library file. Outside trial mode it uses midnight today.
    /// In trial mode it reuses the earlier trial timestamp if one was found, otherwise it uses
    /// 01:08:30.930 today. Nothing happens if the file is missing, and in that case encryptedDate
    /// keeps its current value.
    /// </summary>
    public void SetCreationTime(string sourcefile)
    {
      DateTime tRef = System.DateTime.Today;
      DateTime tCreation = new DateTime(tRef.Year,tRef.Month,tRef.Day,0,0,0,0);
      int capDays = trialDuration;

      if(licenseMode == TrialMode)
      {
        if(this.trialPreviousFileFound == true)
        {
          tCreation = this.trialPreviousFileCreationDate;
        }
        else
        {
          tCreation = new  DateTime(tRef.Year,tRef.Month,tRef.Day,1,8,capDays,millisecondOffset + capDays);
        }
      }
      if(File.Exists(sourcefile))
      {
        File.SetLastWriteTime(sourcefile,tCreation);
        // Stores the stamped time in masked form, so "ED1" and the file's write time describe the
        // same moment.
        encryptedDate = tCreation.Ticks ^ xorMask;
      }

    }
    /// <summary>
    /// Only in trial mode does it read the "Mode" and "ED1" values and the library file to decide
    /// whether a trial ran before. A missing value reads as "" from GetValue, including when regkey
    /// is null. A non-numeric "Mode" value throws FormatException out of this method.
    /// </summary>
    bool CheckForPreviousTrialInstall(string fulldllpath,RegistryKey regkey)
    {
      bool modeFound = false;
      bool isTrialInstall = false;
      if(licenseMode == TrialMode)
      {
        string mode = GetValue(regkey,"Mode");
        if(mode != "")
        {
          int m = int.Parse(mode);
          if((m == TrialModeCode) 
            || (m == DeveloperModeCode)
            || (m == SourceCodeModeCode))
          {
            modeFound = true;
          }
          // A recognized code marks a prior trial only if it is the trial code. An unrecognized
          // number also counts as a trial.
          if(modeFound == true)
          {
            if(m == TrialModeCode)
            {
              isTrialInstall = true;
            }
          }
          else
          {
              isTrialInstall = true;
          }
          if(isTrialInstall == true)
          {
            string edstr = GetValue(regkey,"ED1");
            if(edstr != "")
            {
              long lcd = long.Parse(edstr);
              long tmp = lcd ^ xorMask;
              trialPreviousFileCreationDate = new DateTime(tmp);
              trialPreviousFileFound = true;
            }
          }
        }

        // An existing library file takes precedence: its write time replaces any date decoded from
        // "ED1", and its presence alone marks a prior trial.
        if(File.Exists(fulldllpath))
        {
          trialPreviousFileCreationDate = File.GetLastWriteTime(fulldllpath);
          trialPreviousFileFound = true;
          isTrialInstall = isTrialInstall || trialPreviousFileFound;
        }
      }
      return isTrialInstall;
    }

    /// <summary>
    /// The previous-trial check must run before ReadZipFile, because extraction overwrites the
    /// library file and its write time. SetCreationTime must run after extraction so the new file
    /// carries the chosen timestamp.
    /// </summary>
    private void InstallButton_Click(object sender, System.EventArgs e)
    {
      SetRootDir();
      RegistryKey regkey = GetKey("Software",regkeys[productCode]);
      string dllstr = @"IxneRel\DotNet\lib\QCChart2DWPF3.dll";
      // Relies on SetRootDir having already added the trailing separator.
      string fulldllpath = InstallRootDir + dllstr;

      DateTime sysTime = DateTime.Now;
      long sys = sysTime.Ticks;
      this.encryptedDate = sys  ^ xorMask;

      this.previousTrialInstall = CheckForPreviousTrialInstall(fulldllpath,regkey);

      string tmpstr = "default";

			ReadZipFile(this.InstallFilename);

      if(File.Exists(fulldllpath))
      {
        SetCreationTime(fulldllpath);
      }



      // Every non-trial mode, source code included, stores DeveloperModeCode.
      if(licenseMode == TrialMode)
      {
        tmpstr = TrialModeCode.ToString();
      }
      else
      {
        tmpstr = DeveloperModeCode.ToString();
      }

      SetValue(regkey,"Mode",tmpstr);
      if(File.Exists(fulldllpath))
      {
        // The version is read from the extracted file, so it is written only when extraction
        // produced the library.
        string ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(fulldllpath).FileVersion;
        SetValue(regkey,"Version",ver);
      }
      tmpstr = encryptedDate.ToString();
      SetValue(regkey,"ED1",tmpstr);
      // DateTime.ToString uses the current culture, so the stored install date's format depends on
      // the machine.
      tmpstr = sysTime.ToString();
      SetValue(regkey,"Install Date",tmpstr);
      tmpstr = "Installed";
      SetValue(regkey,"Install Status",tmpstr);


    }

    private void QuitButton_Click(object sender, System.EventArgs e)
    {
      Application.Exit();
    }

    /// <summary>
    /// Reads a value from a fixed path below HKLM\SOFTWARE and returns null if the key is missing.
    /// If the key exists but the value does not, the ToString call throws NullReferenceException.
    /// </summary>
    public static string GetTest(string SubKey, string Name)
    {
      string result = null;
      RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\HSL\\" + SubKey);
      if(rk!=null) result=rk.GetValue(Name).ToString();
      return result;
    }

    /// <summary>
    /// Swallows every exception, including a null key or a denied write, and logs it only in
    /// debugMode. Callers therefore never learn whether the write succeeded.
    /// </summary>
    public static void SetValue(RegistryKey key, string valueName, object valueValue) 
    { 
      try 
      { 
        key.SetValue(valueName, valueValue); 
        if(debugMode) 
        {
          Console.WriteLine("Key value set OK"); 
        }
      } 
      catch(Exception e) 
      { 
        if(debugMode) 
        {
          Console.WriteLine("Error in setting key value: {0}", e.ToString()); 
        }
      }
    }
    /// <summary>
    /// Returns "" when the value is missing, when the key is null, or when reading throws for any
    /// reason.
    /// </summary>
    public static string GetValue(RegistryKey key, string valueName) 
    { 
      string val = "";
      string dflt = "";
      try 
      { 
        val = key.GetValue(valueName,dflt).ToString(); 
        if(debugMode) 
        {
          Console.WriteLine("Key value get OK"); 
        }
      } 
      catch(Exception e) 
      { 
        if(debugMode) 
        {
          Console.WriteLine("Error in setting key value: {0}", e.ToString()); 
        }
      }
      return val;
    }

    /// <summary>
    /// Opens or creates the base key, then CreateSubKey opens or creates the full path for writing.
    /// Writing under HKLM normally needs administrator rights, and any exception on the way makes
    /// this return null.
    /// </summary>
    public static RegistryKey GetKey(string baseKey, string subKey)
    {
      RegistryKey rk=null;
      try 
      {
        rk=Registry.LocalMachine.OpenSubKey(baseKey,true);
        if(rk==null)
        {
          rk=Registry.LocalMachine.CreateSubKey(baseKey);
        }
        else if(debugMode) 
        {
          Console.WriteLine("Base key resolved");
        }
      } 
      catch(Exception e) 
      { 
        return null;
      }
      try 
      { 
        rk=Registry.LocalMachine.CreateSubKey(baseKey + "\\" + subKey); 
        if(rk==null)
        {
          throw new Exception("Error creating SubKey");
        }
        else if(debugMode) 
        {
          Console.WriteLine("Subkey Done");
        }
      } 
      catch(Exception e) 
      { 
        return null;
      }
      return rk;
    } 

    /// <summary>
    /// Deletes the base library's example folders, source folder, library, XML and documentation,
    /// then the matching set for QCRTGraphProduct or QCSPCChartProduct. Each path is checked with
    /// Exists first, so missing items are skipped. Directory.Delete with true removes the whole
    /// subtree.
    /// </summary>
    private void UninstallButton_Click(object sender, System.EventArgs e)
    {
      SetRootDir();
      currentFile = "Deleting files.";

      if(Directory.Exists(this.InstallRootDir 
        + @"IxneRel\DotNet\QCChart2D\Visual CSharp\Examples wpf")==true)
      {
        Directory.Delete(this.InstallRootDir 
          + @"IxneRel\DotNet\QCChart2D\Visual CSharp\Examples wpf",true);
      }

      if(Directory.Exists(this.InstallRootDir 
        + @"IxneRel\DotNet\QCChart2D\Visual Basic\Examples wpf")==true)
      {
        Directory.Delete(this.InstallRootDir 
          + @"IxneRel\DotNet\QCChart2D\Visual Basic\Examples wpf",true);
      }
      if(Directory.Exists(this.InstallRootDir 
        + @"IxneRel\DotNet\QCChart2D\Visual CSharp\QCChart2DWPF3")==true)
      {
        Directory.Delete(this.InstallRootDir 
          + @"IxneRel\DotNet\QCChart2D\Visual CSharp\QCChart2DWPF3",true);
      }

      if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\lib\QCChart2DWPF3.dll")==true)
      {
        File.Delete(this.InstallRootDir + @"IxneRel\DotNet\lib\QCChart2DWPF3.dll");
      }

      if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\lib\QCChart2DWPF3.xml")==true)
      {
        File.Delete(this.InstallRootDir + @"IxneRel\DotNet\lib\QCChart2DWPF3.xml");
      }

      if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\docs\QCChart2DWPFManual.pdf")==true)
      {
        File.Delete(this.InstallRootDir + @"IxneRel\DotNet\docs\QCChart2DWPFManual.pdf");
      }

      if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\docs\QCChart2DWPFCompiledHelpFile.chm")==true)
      {
        File.Delete(this.InstallRootDir + @"IxneRel\DotNet\docs\QCChart2DWPFCompiledHelpFile.chm");
      }
      if(productCode == QCRTGraphProduct)
      {
        if(Directory.Exists(this.InstallRootDir 
          + @"IxneRel\DotNet\QCRTGraph\Visual CSharp\Examples wpf")==true)
        {
          Directory.Delete(this.InstallRootDir 
            + @"IxneRel\DotNet\QCRTGraph\Visual CSharp\Examples wpf",true);
        }

        if(Directory.Exists(this.InstallRootDir 
          + @"IxneRel\DotNet\QCRTGraph\Visual Basic\Examples wpf")==true)
        {
          Directory.Delete(this.InstallRootDir 
            + @"IxneRel\DotNet\QCRTGraph\Visual Basic\Examples wpf",true);
        }
        if(Directory.Exists(this.InstallRootDir 
          + @"IxneRel\DotNet\QCRTGraph\Visual CSharp\QCRTGraphWPF3")==true)
        {
          Directory.Delete(this.InstallRootDir 
            + @"IxneRel\DotNet\QCRTGraph\Visual CSharp\QCRTGraphWPF3",true);
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\lib\QCRTGraphWPF3.dll")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\lib\QCRTGraphWPF3.dll");
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\lib\QCRTGraphWPF3.xml")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\lib\QCRTGraphWPF3.xml");
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\docs\QCRTGraphWPFManual.pdf")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\docs\QCRTGraphWPFManual.pdf");
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\docs\QCRTGraphWPFCompiledHelpFile.chm")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\docs\QCRTGraphWPFCompiledHelpFile.chm");
        }
      }
      if(productCode == QCSPCChartProduct)
      {
        if(Directory.Exists(this.InstallRootDir 
          + @"IxneRel\DotNet\QCSPCChart\Visual CSharp\Examples wpf")==true)
        {
          Directory.Delete(this.InstallRootDir 
            + @"IxneRel\DotNet\QCSPCChart\Visual CSharp\Examples wpf",true);
        }

        if(Directory.Exists(this.InstallRootDir 
          + @"IxneRel\DotNet\QCSPCChart\Visual Basic\Examples wpf")==true)
        {
          Directory.Delete(this.InstallRootDir 
            + @"IxneRel\DotNet\QCSPCChart\Visual Basic\Examples wpf",true);
        }
        if(Directory.Exists(this.InstallRootDir 
          + @"IxneRel\DotNet\QCSPCChart\Visual CSharp\QCSPCChartWPF3")==true)
        {
          Directory.Delete(this.InstallRootDir 
            + @"IxneRel\DotNet\QCSPCChart\Visual CSharp\QCSPCChartWPF3",true);
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\lib\QCSPCChartWPF3.dll")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\lib\QCSPCChartWPF3.dll");
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\lib\QCSPCChartWPF3.xml")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\lib\QCSPCChartWPF3.xml");
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\docs\QCSPCChartWPFManual.pdf")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\docs\QCSPCChartWPFManual.pdf");
        }

        if(File.Exists(this.InstallRootDir + @"IxneRel\DotNet\docs\QCSPCChartWPFCompiledHelpFile.chm")==true)
        {
          File.Delete(this.InstallRootDir + @"IxneRel\DotNet\docs\QCSPCChartWPFCompiledHelpFile.chm");
        }
      }

      // Only the "Install Status" value changes; the mode, version and date values stay in the
      // registry.
      RegistryKey regkey = GetKey("Software",regkeys[productCode]);
      SetValue(regkey,"Install Status","UnInstalled");
      currentFile = "Done!";
      DisplayStatus(currentFile);
    }

    /// <summary>
    /// Wired to the Status label's Click event in InitializeComponent; the body is empty.
    /// </summary>
    private void label6_Click(object sender, System.EventArgs e)
    {

    }
  }
}
