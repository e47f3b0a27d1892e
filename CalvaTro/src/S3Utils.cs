using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using System.Collections;
using System.IO;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using System.Reflection;
using System.Security.Cryptography;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

//
// S3Utils - these are utilities for accessing a file hosted on Amazon S3.
// These functions are used when a product WANTS to update something on
// Amazon S3 or READ something from Amazon S3.
//

namespace CalvaTro
{
	public class S3Utils
	{
		// ************************************************
		// 01. Functions for BASE CODES.
		// ************************************************
		/////////////////////////////////////////////
		// You can UPLOAD your file to cloud: 
		// - (using Bucket name : Key).
		// You can DOWNLOAD your file to local: 
		// - (using Bucket name : Key).
		/////////////////////////////////////////////
		// My amazon key
		private const string MY_AWS_ACCESS_KEY_ID = "YOUR_AWS_ACCESS_KEY_ID";
		private const string MY_AWS_SECRET_KEY = "YOUR_AWS_SECRET_KEY";
		static private string s_strWhichBaseCodesFile = "base-codes.txt";
		static public string WhichBaseCodesFile
		{
			get { return s_strWhichBaseCodesFile; }
			set { s_strWhichBaseCodesFile = value; }
		}
		//
		// File for controlling the licensing of ClearWaves.
		//
		static private WhichS3File s_eOurS3File = WhichS3File.Unknown;
		//Name of bucket & key required.	
		static private string bucketName = "example-s3-logs";
		static private bool s_bIsDownloadCompleted = false;
		static private bool s_bIsUploadCompleted = false;

		// ************************************
		// 01. Base Codes.
		// ************************************
		private static void downloadComplete_BaseCodes(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				IsDownloadCompleted = true;
			}
		}
		private static void uploadComplete_BaseCodes(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				IsUploadCompleted = true;
			}
		}
		private static bool WaitForDownloadToComplete(int iDelayMSec)
		{
			DateTime dtStart = DateTime.Now;
			TimeSpan tsDiff = DateTime.Now - dtStart;
			int iDiffInMSec = 0;
			while (IsDownloadCompleted == false)
			{
				if (IsDownloadCompleted == true) return true;
				tsDiff = DateTime.Now - dtStart;
				iDiffInMSec = (int)tsDiff.TotalMilliseconds;
				if (iDiffInMSec > iDelayMSec) break;
				System.Threading.Thread.Sleep(500);
			}
			return IsDownloadCompleted;
		}
		private static bool WaitForUploadToComplete(int iDelayMSec)
		{
			DateTime dtStart = DateTime.Now;
			TimeSpan tsDiff = DateTime.Now - dtStart;
			int iDiffInMSec = 0;
			while (IsUploadCompleted == false)
			{
				if (IsUploadCompleted == true) return true;
				tsDiff = DateTime.Now - dtStart;
				iDiffInMSec = (int)tsDiff.TotalMilliseconds;
				if (iDiffInMSec > iDelayMSec) break;
				System.Threading.Thread.Sleep(500);
			}
			return IsUploadCompleted;
		}

		// ************************************
		// 01. Base Codes.
		// ************************************
		public static bool DownloadBaseCodesFile(ref string strLocalFullPathname)
		{
			string strLocalWorkFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TrackerDB";
			if (Directory.Exists(strLocalWorkFolder) == false) Directory.CreateDirectory(strLocalWorkFolder);
			if (Directory.Exists(strLocalWorkFolder) == false)
			{
				KryptonMessageBox.Show(string.Format("Could not create local work folder: {0}", strLocalWorkFolder), "ERROR -- Work Folder",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			strLocalFullPathname = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TrackerDB" + "\\" + WhichBaseCodesFile;
			try
			{
				if (System.IO.File.Exists(strLocalFullPathname) == true) System.IO.File.Delete(strLocalFullPathname);
				//download the file from the cloud					
				TransferUtility utilityDownloadFile = new TransferUtility(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, Amazon.RegionEndpoint.USEast1);
				AsyncCallback downloadCallback_BaseCodes = new AsyncCallback(downloadComplete_BaseCodes);
				TransferUtilityDownloadRequest dRequest = new TransferUtilityDownloadRequest();
				dRequest.FilePath = strLocalFullPathname;
				dRequest.BucketName = "example-software-registration";
				dRequest.Key = WhichBaseCodesFile;
				IsDownloadCompleted = false;
				Task asDown = utilityDownloadFile.DownloadAsync(dRequest).ContinueWith(t => { downloadCallback_BaseCodes(t); t.GetAwaiter().GetResult(); });
				asDown.GetAwaiter().GetResult();
			}
			catch (AmazonS3Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			WaitForDownloadToComplete(5000);
			if ((IsDownloadCompleted == true) && (System.IO.File.Exists(strLocalFullPathname) == true))
			{
				return true;
			}
			return false;
		}
		public static bool UploadBaseCodesFile()
		{
			string strLocalFullPathname = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TrackerDB" + "\\" + WhichBaseCodesFile;
			if (System.IO.File.Exists(strLocalFullPathname) == false)
			{
				KryptonMessageBox.Show(string.Format("The local file does not exist: {0}", strLocalFullPathname), "ERROR -- Missing File",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			try
			{
				//upload the file on the cloud
				TransferUtility fileTransferUtility_BaseCodes = new TransferUtility(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, Amazon.RegionEndpoint.USEast1);
				AsyncCallback uploadCallback_BaseCodes = new AsyncCallback(uploadComplete_BaseCodes);
				TransferUtilityUploadRequest uRequest = new TransferUtilityUploadRequest();
				uRequest.FilePath = strLocalFullPathname;
				uRequest.BucketName = "example-software-registration";
				uRequest.Key = WhichBaseCodesFile;
				uRequest.StorageClass = S3StorageClass.ReducedRedundancy;
				uRequest.CannedACL = S3CannedACL.PublicRead;
				IsUploadCompleted = false;
				Task asUp = fileTransferUtility_BaseCodes.UploadAsync(uRequest).ContinueWith(t => { uploadCallback_BaseCodes(t); t.GetAwaiter().GetResult(); });
				asUp.GetAwaiter().GetResult();
			}
			catch (AmazonS3Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			WaitForUploadToComplete(5000);
			if (IsUploadCompleted == true)
			{
				return true;
			}

			return false;
		}
		private static bool GetNextBaseCode(ref string strNextBaseCode, ref int iCount_RemainingBaseCodes)
		{
			string strLocalFullPathname = "";
			ArrayList aoBaseCodes = new ArrayList();

			aoBaseCodes.Clear();
			try
			{
				OurS3File = WhichS3File.LicenseKeyBaseCodes;
				//
				// Download "base codes" file...
				//
				if (DownloadBaseCodesFile(ref strLocalFullPathname) == false)
				{
					KryptonMessageBox.Show("Could not download " + WhichBaseCodesFile + " from Amazon S3...", "ERROR -- LicenseKey DB",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				int iCount = 0;
				string line;
				//
				// Parse BaseCodes.txt.
				//
				System.IO.StreamReader file = new System.IO.StreamReader(strLocalFullPathname);
				aoBaseCodes.Clear();
				while ((line = file.ReadLine()) != null)
				{
					if (iCount == 0)
					{
						if (line.Length > 5)
						{
							strNextBaseCode = line;
							iCount++;
						}
					}
					else
					{
						if (line.Length > 5)
						{
							aoBaseCodes.Add(line);
							iCount++;
						}
					}
				}
				file.Close();
				iCount_RemainingBaseCodes = iCount-1;

				//
				// Re-write the shortened BaseCodes.txt file.
				//
				System.IO.File.Delete(strLocalFullPathname);
				using (System.IO.StreamWriter writer = new System.IO.StreamWriter(strLocalFullPathname))
				{
					foreach (string line2 in aoBaseCodes)
					{
						writer.WriteLine(line2);
					}
				}

				//
				// Upload "base codes" file...
				//
				OurS3File = WhichS3File.LicenseKeyBaseCodes;
				if (UploadBaseCodesFile() == false)
				{
					KryptonMessageBox.Show("Could not upload " + WhichBaseCodesFile + " to Amazon S3...", "ERROR -- LicenseKey DB",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		public static bool CreateLicenseKeyFromBaseCode(WhichS3File eOurS3File, ref string strNewLicenseKey, string strActivationEmail, int iActivationLimit)
		{
			string strBaseCode = "";
			int iCount_RemainingBaseCodes = -1;
			bool bIsSuccessfulADD = false;

			try
			{
				// ------------------------------
				// Get next base code.
				// ------------------------------
				WhichBaseCodesFile = "base-codes.txt";
				if (eOurS3File == WhichS3File.TouchstoneMobileLicenseKeys) WhichBaseCodesFile = "base-codes-short.txt";
				if (GetNextBaseCode(ref strBaseCode, ref iCount_RemainingBaseCodes) == false) return false;

				// -------------------------
				// Add product string 
				// -------------------------
				strNewLicenseKey = "";
				switch (eOurS3File)
				{
				case WhichS3File.TouchstoneProLicenseKeys:
					strNewLicenseKey = "TCHPRO-" + strBaseCode;
					break;
				case WhichS3File.TouchstoneMobileLicenseKeys:
					strNewLicenseKey = "TCHMBL-" + strBaseCode;
					break;
				case WhichS3File.ClearWavesLicenseKeys:
					strNewLicenseKey = "CWAVES-" + strBaseCode;
					break;
				case WhichS3File.IntermodAssistLicenseKeys:
					strNewLicenseKey = "IMD-" + strBaseCode;
					break;
				case WhichS3File.WifiSurveyorLicenseKeys:
					strNewLicenseKey = "WIFISRV-" + strBaseCode;
					break;
				default:
					return false;
				}

				// -------------------------
				// Create a date.
				// -------------------------
				string strDateFormat = "yyyy-MM-dd";
				DateTime dtToday = System.DateTime.Now;
				string strDate = dtToday.ToString(strDateFormat);
				//
				// The UPDATE the S3 LicenseKeys file
				// where each record contains a TIMESTAMP and the LICENSED-KEY
				//
				bIsSuccessfulADD = yesused_UpdateLicenseKeyFile(eOurS3File, strActivationEmail, strNewLicenseKey, strDate, iActivationLimit);
				if (bIsSuccessfulADD == true)
				{
					//
					// Send internal message...
					//
					InternalSendMessage_GenerateLicenseKey(strActivationEmail, strNewLicenseKey);
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
		// ************************************
		// 01. Base Codes.
		// ************************************

		private static bool yesused_UpdateLicenseKeyFile(WhichS3File eS3WhichLicenseKeyFile, string strActivationEmail, string strNewLicenseKey, string strDate, int iActivationLimit)
		{
			string strNewRecord = "";
			string strKeyName = "";

			if (strNewLicenseKey.Length < 10) return false;
			try
			{
				if (eS3WhichLicenseKeyFile == WhichS3File.TouchstoneMobileLicenseKeys)
				{
					strNewRecord = string.Format("{0}:{1}:{2}", strActivationEmail, strNewLicenseKey, iActivationLimit);
				}
				else
				{
					strNewRecord = string.Format("{0}:{1}:{2}:{3}", strActivationEmail, strNewLicenseKey, strDate, iActivationLimit);
				}
				switch(eS3WhichLicenseKeyFile)
				{
				case WhichS3File.TouchstoneProLicenseKeys:
					strKeyName = "touchstonepro-keys";
					break;
				case WhichS3File.TouchstoneMobileLicenseKeys:
					strKeyName = "touchstonemobile-keys";
					break;
				case WhichS3File.ClearWavesLicenseKeys:
					strKeyName = "clearwaves-keys";
					break;
				case WhichS3File.IntermodAssistLicenseKeys:
					strKeyName = "intermodassist-keys";
					break;
				case WhichS3File.WifiSurveyorLicenseKeys:
					strKeyName = "wifisurveyor-keys";
					break;
				default:
					return false;
				}
				if (CreateObject("example-software-registration", strKeyName, strNewRecord) == false)
				{
					KryptonMessageBox.Show("Could not upload LicenseKey file to Amazon S3...", "ERROR -- LicenseKey DB",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		private static bool notused_UpdateLicenseKeyFile(WhichS3File eS3LicenseKeyFile, string strActivationEmail, string strNewLicenseKey, string strDate, int iActivationLimit)
		{
			string strLocalFullPathname = "";
			string strNewRecord = "";

			ArrayList aoRebuiltList = new ArrayList();						// has newly-rebuilt list of LicenseKeys to write to S3.
			aoRebuiltList.Clear();

			if (strNewLicenseKey.Length < 10) return false;
			try
			{
				OurS3File = eS3LicenseKeyFile;
				if (notused_DownloadRegistrationFile(ref strLocalFullPathname) == false)
				{
					KryptonMessageBox.Show("Could not download LicenseKey file from Amazon S3...", "ERROR -- LicenseKey DB",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				aoRebuiltList.Clear();
				strNewRecord = string.Format("{0}:{1}:{2}:{3}", strActivationEmail, strNewLicenseKey, strDate, iActivationLimit);
				aoRebuiltList.Add(strNewRecord);

				// ----------------------------
				// ReRead Local LicenseKey File
				// ----------------------------
				// Read in the list of LicenseKeys
				ReadLocalFileIntoArrayList(strLocalFullPathname, ref aoRebuiltList);
				// ----------------------------
				// ReWrite Local LicenseKey File
				// ----------------------------
				// Over-write the local license key file with the rebuilt list.
				WriteLocalFileWithArrayList(strLocalFullPathname, aoRebuiltList);
				// ------------------------------
				// Upload LicenseKey file to S3
				// ------------------------------
				if (notused_UploadRegistrationFile() == false)
				{
					KryptonMessageBox.Show("Could not upload LicenseKey file to Amazon S3...", "ERROR -- LicenseKey DB",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		public static void WriteLocalFileWithArrayList(string strLocalFullPathname, ArrayList aoRebuiltList)
		{
			// ----------------------------
			// ReWrite Local Registration File
			// ----------------------------
			System.IO.File.Delete(strLocalFullPathname);
			using (System.IO.StreamWriter writer = new System.IO.StreamWriter(strLocalFullPathname))
			{
				foreach (string line2 in aoRebuiltList)
				{
					writer.WriteLine(line2);
				}
				writer.Close();
			}
		}
		public static void ReadLocalFileIntoArrayList(string strLocalFullPathname, ref ArrayList aoNewList)
		{
			string line = "";

			// ----------------------------
			// Read Local Registration File
			// Rebuild the key-listing
			// ----------------------------
			System.IO.StreamReader file = new System.IO.StreamReader(strLocalFullPathname);
			while ((line = file.ReadLine()) != null)
			{
				if (line.Length > 10)
				{
					aoNewList.Add(line);
				}
			}
			file.Close();
		}
		public static LicenseErrorCode notused_ValidateLicenseKeyV2(string strProductId, string strLicensedKey, string strLicensedEmail, bool bIsConnectedToInternet, string strMachineGuid)
		{
			LicenseErrorCode eRetCode = LicenseErrorCode.Unknown;
			string strLocalFullPathname = "";
			string strLine = "";
			string strLicenseEmail = "";
			string strLicenseKey = "";
			string strDateTimestamp = "";
			string strActivationLimit = "";							// keeps track of activations.
			int iActivationLimit = 0;
			// For writing the LicenseKeyActivations file...
			ArrayList aoOldLicenseKeyActivationsList = new ArrayList();
			ArrayList aoNewLicenseKeyActivationsList = new ArrayList();

			try
			{
				switch (strProductId)
				{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
					OurS3File = WhichS3File.ClearWavesLicenseKeys;
					if (strLicensedKey.Contains("CWAVES-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				case "TOUCHSTONE-PRO":
					OurS3File = WhichS3File.TouchstoneProLicenseKeys;
					if (strLicensedKey.Contains("TCHPRO-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				case "INTERMODASSIST":
					OurS3File = WhichS3File.IntermodAssistLicenseKeys;
					if (strLicensedKey.Contains("IMD-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				case "WIFISURVEYOR":
					OurS3File = WhichS3File.WifiSurveyorLicenseKeys;
					if (strLicensedKey.Contains("WIFISRV-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				default:
					eRetCode = LicenseErrorCode.InvalidProductId;
					return eRetCode;
				}

				// ------------------------------------
				// Simple check if key is valid
				// ------------------------------------
				if (strLicensedKey.Contains("TCHPRO-")) strProductId = "TOUCHSTONE-PRO";
				else if (strLicensedKey.Contains("CWAVES-"))
				{
					strProductId = "CLEARWAVES";
					if (strLicensedKey.Contains("-TEST-")) strProductId = "CLEARWAVES-TEST";
					if (strLicensedKey.Contains("-SH-")) strProductId = "CLEARWAVES-SH";
					if (strLicensedKey.Contains("-RFV-")) strProductId = "CLEARWAVES-RFV";
				}
				else if (strLicensedKey.Contains("IMD-")) strProductId = "INTERMODASSIST";
				else if (strLicensedKey.Contains("WIFISRV-")) strProductId = "WIFISURVEYOR";
				else
				{
					eRetCode = LicenseErrorCode.InvalidProductId;
					return eRetCode;
				}
				eRetCode = LicenseErrorCode.Success;

				// ------------------------------------
				// If the machine is offline, the only hope
				// of validation is if the license key contains
				// the GUID of the machine it's running on.
				// ------------------------------------
				if (bIsConnectedToInternet == false)
				{
					if (strLicensedKey.Contains("-GUID-") == false)
					{
						eRetCode = LicenseErrorCode.NoInternetConnection;
						return eRetCode;
					}
				}

				// ------------------------------------
				// Start validating...
				// ------------------------------------
				switch (strProductId)
				{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
					if (strLicensedKey.Contains("CWAVES-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode101;
						return eRetCode;
					}
					break;
				case "TOUCHSTONE-PRO":
					if (strLicensedKey.Contains("TCHPRO-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode102;
						return eRetCode;
					}
					break;
				case "INTERMODASSIST":
					if (strLicensedKey.Contains("IMD-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode103;
						return eRetCode;
					}
					break;
				case "WIFISURVEYOR":
					if (strLicensedKey.Contains("WIFISRV-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode103;
						return eRetCode;
					}
					break;
				default:
					eRetCode = LicenseErrorCode.ErrorCode104;
					return eRetCode;
				}
				// ------------------------------------
				// Start validating...
				// ------------------------------------
				if (strLicensedKey.Contains("-GUID-"))
				{
					Match m = System.Text.RegularExpressions.Regex.Match(strLicensedKey, @"([A-Z]+)(-GUID-)([\w\.\-]+)", RegexOptions.IgnoreCase);
					if (m.Success)
					{
						if (4 == m.Groups.Count)
						{
							string strReverseGuid = m.Groups[3].Value.ToString();
							string strOriginalGuid;
							strOriginalGuid = Reverse(strReverseGuid);
							if (strMachineGuid.Equals(strOriginalGuid, StringComparison.OrdinalIgnoreCase) == false)
							{
								eRetCode = LicenseErrorCode.InvalidMachineId;
								return eRetCode;
							}
							else
							{
								// GUID was successfully matched to the local license key.
								eRetCode = LicenseErrorCode.Success;
								return eRetCode;
							}
						}
					}
				}
				else
				{
					// ------------------------------------
					// Download LicenseKeys file...
					// ------------------------------------
					OurS3File = GetS3LicenseKeyFile(strProductId);
					strLocalFullPathname = "";
					aoOldLicenseKeyActivationsList = new ArrayList();
					aoOldLicenseKeyActivationsList.Clear();
					aoNewLicenseKeyActivationsList.Clear();
					if (notused_DownloadRegistrationFile(ref strLocalFullPathname) == false)
					{
						eRetCode = LicenseErrorCode.FailedToDownloadLicenseKeyFile;
						return eRetCode;
					}

					// --------------------------------------------
					// Read in the list of LicenseKeys including TimeStamps...
					// --------------------------------------------
					ReadLocalFileIntoArrayList(strLocalFullPathname, ref aoOldLicenseKeyActivationsList);
						
					// ----------------------------
					// Parse the LicenseKey file
					// ----------------------------
					strLicenseEmail = "";
					strLicenseKey = "";
					strDateTimestamp = "";
					strActivationLimit = "";
					iActivationLimit = 0;
					bool bEmailIsFound = false;
					bool bKeyIsFound = false;
					foreach (object obj in aoOldLicenseKeyActivationsList)
					{
						strLine = obj.ToString();
						if (strLine.Length > 10)
						{
							string[] words = strLine.Split(new char[] { ':', }, StringSplitOptions.RemoveEmptyEntries);
							if (4 == words.Length)
							{
								strLicenseEmail = words[0];
								strLicenseKey = words[1];
								// C# string Compare is case-sensitive; need to do ignore-case comparison.
								if (strLicensedEmail.Equals(strLicenseEmail, StringComparison.OrdinalIgnoreCase) == true)
								{
									bEmailIsFound = true;
									if (strLicensedKey.Equals(strLicenseKey, StringComparison.OrdinalIgnoreCase) == true)
									{
										bKeyIsFound = true;
										strDateTimestamp = words[2];
										strActivationLimit = words[3];
										iActivationLimit = Convert.ToInt32(strActivationLimit);
										int iNewActivationLimit = 0;
										if (iActivationLimit < 0)
										{
											// Allow unlimited activations
											iNewActivationLimit = iActivationLimit;
										}
										else
										{
											iNewActivationLimit = iActivationLimit - 1;
											if (iNewActivationLimit < 0) iNewActivationLimit = 0;
										}

										// genereate a new entry
										string strNewRecord = string.Format("{0}:{1}:{2}:{3}", strLicenseEmail, strLicenseKey, strDateTimestamp, iNewActivationLimit);
										// store the activation number
										aoNewLicenseKeyActivationsList.Add(strNewRecord);
									}
									else
									{
										aoNewLicenseKeyActivationsList.Add(strLine);
									}
								}
								else
								{
									aoNewLicenseKeyActivationsList.Add(strLine);
								}
							}
						}
					}

					// ----------------------------
					// Check for validation errors...
					// ----------------------------
					if (bEmailIsFound == false)
					{
						eRetCode = LicenseErrorCode.InvalidActivationEmail;
						return eRetCode;
					}
					if (bKeyIsFound == false)
					{
						eRetCode = LicenseErrorCode.InvalidLicenseKey;
						return eRetCode;
					}
					if (iActivationLimit < 1)
					{
						eRetCode = LicenseErrorCode.ExceededMaxActivations;
						return eRetCode;
					}

					// ----------------------------
					// ReWrite Local LicenseKeys file
					// ----------------------------
					WriteLocalFileWithArrayList(strLocalFullPathname, aoNewLicenseKeyActivationsList);

					// ------------------------------
					// Upload LicenseKeys file to S3
					// ------------------------------
					OurS3File = GetS3LicenseKeyFile(strProductId);
					if (notused_UploadRegistrationFile() == false)
					{
						eRetCode = LicenseErrorCode.FailedToUploadRebuiltList;
						return eRetCode;
					}

					// ----------------------------
					// Activation List
					// ----------------------------
					OurS3File = GetS3ActivationFile(strProductId); 	// Only differs from Deactivation file, 
					strLocalFullPathname = "";							// because we are going to _INSERT_ our new GUID.
					aoOldLicenseKeyActivationsList = new ArrayList();		// So, download most recent Activations File.
					aoOldLicenseKeyActivationsList.Clear();
					aoNewLicenseKeyActivationsList.Clear();
					if (notused_DownloadRegistrationFile(ref strLocalFullPathname) == false)
					{
						eRetCode = LicenseErrorCode.FailedToDownloadActivationFile;
						return eRetCode;
					}
					// ----------------------------
					// Read Local Registration File
					// Rebuild the MachineGuid list
					// ----------------------------
					ReadLocalFileIntoArrayList(strLocalFullPathname, ref aoOldLicenseKeyActivationsList);
					strLine = string.Format("{0}:{1}:{2}:{3}:{4}", 
											DateTime.Now.ToString("yyyy-MM-dd"),
											strLicensedEmail,
											strLicensedKey,
											strDateTimestamp,
											strMachineGuid);
					aoOldLicenseKeyActivationsList.Add(strLine);

					// ----------------------------
					// ReWrite Local Registration File
					// ----------------------------
					WriteLocalFileWithArrayList(strLocalFullPathname, aoOldLicenseKeyActivationsList);
					// ------------------------------
					// Upload Activation File to S3
					// ------------------------------
					OurS3File = GetS3ActivationFile(strProductId);
					if (notused_UploadRegistrationFile() == false)
					{
						return LicenseErrorCode.FailedToUploadActivationFile;
					}

					string strLocalWorkFolder = notused_GetLocalWorkFolder();
					if (Directory.Exists(strLocalWorkFolder) == true) Directory.Delete(strLocalWorkFolder, true);
				}

				// ---------------------------------
				// Check for "test only" license keys.
				// ---------------------------------
				if (strLicensedKey.Contains("-TEST-"))
				{
					eRetCode = LicenseErrorCode.ErrorCode109;
					DataGlobals.IsTestOnlyLicenseKey = true;
					return eRetCode;
				}

				// -------------------------------------
				// Return with success...
				// -------------------------------------
				return eRetCode;
			}
			catch (Exception ex)
			{
				eRetCode = LicenseErrorCode.ExceptionValidateLicenseKeyV2;
				if (ex.Message.ToString().ToLower().Contains("difference between"))
				{
					eRetCode = LicenseErrorCode.RequestTimeTooSkewed;
				}
			}
			return eRetCode;
		}
		public static LicenseErrorCode notused_DeactivateSoftware(string strProductId, bool bIsConnectedToInternet, string strMachineGuid)
		{					
			LicenseErrorCode eRetCode = LicenseErrorCode.Unknown;
			string strLocalFullPathname = "";

			try
			{
				eRetCode = LicenseErrorCode.Success;

				if (bIsConnectedToInternet == false)
				{
					eRetCode = LicenseErrorCode.NoInternetConnection;
					return eRetCode;
				}

				// ------------------------------------
				// Download Registration file...
				// ------------------------------------
				OurS3File = GetS3DeactivationFile(strProductId);
				ArrayList aoRebuiltList = new ArrayList();						// has newly-rebuilt list of MachineGuids.
				aoRebuiltList.Clear();
				if (notused_DownloadRegistrationFile(ref strLocalFullPathname) == false)
				{
					eRetCode = LicenseErrorCode.DownloadFailedRegistrationFile;
					return eRetCode;
				}

				// ----------------------------
				// Read Local Registration File
				// Re-add the MachineGuid list
				// ----------------------------
				ReadLocalFileIntoArrayList(strLocalFullPathname, ref aoRebuiltList);
				string line;
				line = string.Format("{0}", strMachineGuid);
				aoRebuiltList.Add(line);

				// ----------------------------
				// ReWrite Local Registration File
				// ----------------------------
				WriteLocalFileWithArrayList(strLocalFullPathname, aoRebuiltList);

				// ------------------------------
				// Upload Registration file to S3
				// ------------------------------
				OurS3File = GetS3DeactivationFile(strProductId);
				if (notused_UploadRegistrationFile() == false)
				{
					eRetCode = LicenseErrorCode.UploadFailedRegistrationFile;
					return eRetCode;
				}
			}
			catch (Exception)
			{
				eRetCode = LicenseErrorCode.InternalException;
				return eRetCode;
			}
			return eRetCode;
		}
		public static bool IsSoftwareDeactivated(string strProductId, bool bIsConnectedToInternet, string strMachineGuid)
		{					
			string strLocalFullPathname = "";

			if (bIsConnectedToInternet == false)
			{
				return false;
			}

			// ------------------------------------
			// Download Registration file...
			// ------------------------------------
			OurS3File = GetS3DeactivationFile(strProductId);
			ArrayList aoRebuiltList = new ArrayList();						// has newly-rebuilt list of MachineGuids.
			aoRebuiltList.Clear();
			if (notused_DownloadRegistrationFile(ref strLocalFullPathname) == false)
			{
				return false;
			}

			// ----------------------------
			// Read Local Registration File
			// Re-add the MachineGuid list
			// ----------------------------
			ReadLocalFileIntoArrayList(strLocalFullPathname, ref aoRebuiltList);
			// ----------------------------
			// Check all machine ids for current machine guid
			// ----------------------------
			foreach (object obj in aoRebuiltList)
			{
				string strLine = obj.ToString();
				if (strLine.Equals(strMachineGuid, StringComparison.OrdinalIgnoreCase) == true)
				{
					return true;
				}
			}
			return false;
		}

		public static WhichS3File OurS3File
		{
			get { return s_eOurS3File; }
			set { s_eOurS3File = value; }
		}
		
		
		public static bool DeleteObject(string strBucketName, string strFolder, string strFile = null)
		{
			string strFolderFile = "";

			try
			{
				if (strFile == null)
				{
					// This is a folder...
					strFolderFile = string.Format("{0}/", strFolder);
				}
				else
				{
					if (strFolder != null && strFile != null && strFile.Contains(strFolder) == true)
					{
						// This strFile is already in FOLDER/FILE format...
						strFolderFile = strFile;
					}
					else
					{
						strFolderFile = string.Format("{0}/{1}", strFolder, strFile);
					}
				}

				IAmazonS3 client;
				client = new AmazonS3Client(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, new AmazonS3Config { RegionEndpoint = Amazon.RegionEndpoint.USEast1 });
				DeleteObjectRequest request_deleteObject = new DeleteObjectRequest { BucketName = strBucketName, Key = strFolderFile };
				client.DeleteObject(request_deleteObject);
				bool bSuccess = LookupObject(strBucketName, strFolderFile);
				if (bSuccess == false)
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				DebugMessage2 = "DeleteObject: " + ex.Message.ToString();
			}

			return false;
		}
		public static bool CreateObject(string strBucketName, string strFolder, string strFile = null)
		{
			string strFolderFile = "";

			try
			{
				if (strFile == null)
				{
					// This is a folder...
					strFolderFile = string.Format("{0}/", strFolder);
				}
				else
				{
					if (strFolder != null && strFile != null && strFile.Contains(strFolder) == true)
					{
						// This strFile is already in FOLDER/FILE format...
						strFolderFile = strFile;
					}
					else
					{
						strFolderFile = string.Format("{0}/{1}", strFolder, strFile);
					}
				}

				// Ensure no double-slashes, for the case when 'strFolder' already ends with a slash...
				strFolderFile = strFolderFile.Replace("//", "/");

				// Insert a line into an S3 object...
				IAmazonS3 client_PutObject;
				client_PutObject = new AmazonS3Client(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, new AmazonS3Config { RegionEndpoint = Amazon.RegionEndpoint.USEast1 });
				PutObjectRequest request_PutObject = new PutObjectRequest { BucketName = strBucketName, Key = strFolderFile };
				request_PutObject.InputStream = new MemoryStream();
				client_PutObject.PutObject(request_PutObject);
				bool bSuccess = LookupObject(strBucketName, strFolderFile);
				return bSuccess;
			}
			catch (Exception ex)
			{
				DebugMessage2 = "CreateObject: " + ex.Message.ToString();
			}
			return false;
		}
		public static bool LookupObject(string strBucketName, string strFolderFile)
		{
			try
			{
				IAmazonS3 client;
				client = new AmazonS3Client(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, new AmazonS3Config { RegionEndpoint = Amazon.RegionEndpoint.USEast1 });
				ListObjectsRequest request3 = new ListObjectsRequest();
				request3.BucketName = strBucketName;
				do
				{
					ListObjectsResponse response3 = client.ListObjects(request3);

					// Process the response.
					if (response3 != null && response3.S3Objects.Count > 0)
					{
						for (int j = 0; j < response3.S3Objects.Count; j++)
						{
							string strKey = response3.S3Objects[j].Key;
							strKey = strKey.Trim().ToLower();
							strFolderFile = strFolderFile.Trim().ToLower();
							if (strKey.Equals(strFolderFile))
							{
								return true;
							}
						}
					}

					if (response3.IsTruncated)
					{
						request3.Marker = response3.NextMarker;
					}
					else
					{
						request3 = null;
					}
				} while (request3 != null);
			}
			catch (Exception ex)
			{
				DebugMessage2 = "LookupObject: " + ex.Message.ToString();
			}
			return false;
		}
		public static LicenseErrorCode LookupObject(string strBucketName, string strFolder, string strLookupEmail, string strLookupLicenseKey)
		{
			string strKey = "";
			LicenseErrorCode eRetCode = LicenseErrorCode.Unknown;

			try
			{
				DebugMessage1 = "LookupObject: you are here #1";
				strFolder += "/";

				IAmazonS3 client;
				client = new AmazonS3Client(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, new AmazonS3Config { RegionEndpoint = Amazon.RegionEndpoint.USEast1 });
				ListObjectsRequest request3 = new ListObjectsRequest { BucketName = strBucketName, Prefix = strFolder };
				string strFolder2 = "";
				string strEmail2 = "";
				string strKey2 = "";
				string strDateStamp = "";
				string strKey_newNumActivations = "";
				int iKey_oldNumActivations = 0;
				bool bIsEmailFound = false;
				bool bIsKeyFound = false;
				do
				{
					DebugMessage1 = "LookupObject: you are here #2";
					ListObjectsResponse response3 = client.ListObjects(request3);
					DebugMessage1 = "LookupObject: you are here #3";
					// Process the response.
					if (response3 != null)
					{
						DebugMessage1 = "LookupObject: you are here #4";
						if (response3.S3Objects.Count > 0)
						{
							DebugMessage1 = "LookupObject: you are here #5";
							for (int j = 0; j < response3.S3Objects.Count; j++)
							{
								// ---------------------------------
								// Inspect the Folder/Email:Key/NbrActivations.
								// ---------------------------------
								DebugMessage1 = "LookupObject: you are here #6";
								strKey = response3.S3Objects[j].Key;
								DebugMessage1 = "LookupObject: you are here #7";
								if (strKey.Length > 10)
								{
									DebugMessage1 = "LookupObject: you are here #8";
									string[] words = strKey.Split(new char[] { ':', '/', '\\', }, StringSplitOptions.RemoveEmptyEntries);
									DebugMessage1 = "LookupObject: you are here #9";
									if (5 == words.Length)
									{
										DebugMessage1 = "LookupObject: you are here #10";
										strFolder2 = words[0];
										if (strFolder.Contains(strFolder2) == true)
										{
											DebugMessage1 = "LookupObject: you are here #11";
											strEmail2 = words[1].Trim().ToLower();
											DebugMessage1 = "LookupObject: you are here #12";
											strKey2 = words[2].Trim().ToLower();
											DebugMessage1 = "LookupObject: you are here #13";
											strLookupEmail = strLookupEmail.Trim().ToLower();
											DebugMessage1 = "LookupObject: you are here #14";
											strLookupLicenseKey = strLookupLicenseKey.Trim().ToLower();
											DebugMessage1 = "LookupObject: you are here #15";
											if (strLookupEmail.Equals(strEmail2, StringComparison.OrdinalIgnoreCase) == true)
											{
												DebugMessage1 = "LookupObject: you are here #16";
												bIsEmailFound = true;
												if (strLookupLicenseKey.Equals(strKey2, StringComparison.OrdinalIgnoreCase) == true)
												{
													DebugMessage1 = "LookupObject: you are here #17";
													bIsKeyFound = true;
													strDateStamp = words[3];
													DebugMessage1 = "LookupObject: you are here #18";
													strKey_newNumActivations = words[4];
													DebugMessage1 = "LookupObject: you are here #19";
													iKey_oldNumActivations = Convert.ToInt32(strKey_newNumActivations);
													DebugMessage1 = "LookupObject: you are here #20";
													int iKey_newNumActivations = iKey_oldNumActivations - 1;
													if (iKey_newNumActivations < 0) iKey_newNumActivations = 0;
													DebugMessage1 = "LookupObject: you are here #21";
													DeleteObject(strBucketName, strFolder, strKey);
													DebugMessage1 = "LookupObject: you are here #22";
													string sNewActivation = string.Format("{0}:{1}:{2}:{3}", strEmail2, strKey2.ToUpper(), strDateStamp, iKey_newNumActivations);
													DebugMessage1 = "LookupObject: you are here #23";
													CreateObject(strBucketName, strFolder, sNewActivation);
													break;
												}
											}
										}
									}
								}
							}
						}
					}

					DebugMessage1 = "LookupObject: you are here #24";
					if (response3.IsTruncated)
					{
						request3.Marker = response3.NextMarker;
					}
					else
					{
						request3 = null;
					}
				} while (request3 != null);

				DebugMessage1 = "LookupObject: you are here #25";
				if (bIsEmailFound == false)
				{
					eRetCode = LicenseErrorCode.InvalidActivationEmail;
					return eRetCode;
				}
				DebugMessage1 = "LookupObject: you are here #26";
				if (bIsKeyFound == false)
				{
					eRetCode = LicenseErrorCode.InvalidLicenseKey;
					return eRetCode;
				}
				DebugMessage1 = "LookupObject: you are here #27";
				if (iKey_oldNumActivations < 1)
				{
					eRetCode = LicenseErrorCode.ExceededMaxActivations;
					return eRetCode;
				}
				eRetCode = LicenseErrorCode.Success;
			}
			catch (Exception ex)
			{
				DebugMessage2 = "LookupObject: " + ex.Message.ToString();
				eRetCode = LicenseErrorCode.ExceptionValidateLicenseKeyV2;
				if (ex.Message.ToString().ToLower().Contains("difference between"))
				{
					eRetCode = LicenseErrorCode.RequestTimeTooSkewed;
				}
			}
			return eRetCode;
		}

		public static bool ListFilesInFolder(string strBucketName)
		{
			try
			{
				IAmazonS3 client;
				client = new AmazonS3Client(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, new AmazonS3Config { RegionEndpoint = Amazon.RegionEndpoint.USEast1 });
				ListObjectsRequest request3 = new ListObjectsRequest();
				request3.BucketName = strBucketName;
				do
				{
					ListObjectsResponse response3 = client.ListObjects(request3);

					// Process the response.
					if (response3 != null && response3.S3Objects.Count > 0)
					{
						for (int j = 0; j < response3.S3Objects.Count; j++)
						{
							string sKey = response3.S3Objects[j].Key;
						}
					}

					if (response3.IsTruncated)
					{
						request3.Marker = response3.NextMarker;
					}
					else
					{
						request3 = null;
					}
				} while (request3 != null);

				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}
		public static bool RepopulateFolderWithObjects(string strBucketName, string strFolder, string strLocalFullPathname)
		{
			ArrayList aoRebuiltList = new ArrayList();						// has newly-rebuilt list of MachineGuids.
			aoRebuiltList.Clear();

			try
			{
				// ----------------------
				// ReWrite Local Registration File
				// ----------------------
				var line2 = "";
				System.IO.StreamReader file = new System.IO.StreamReader(strLocalFullPathname);
				while ((line2 = file.ReadLine()) != null)
				{
					if (line2.Length > 10)
					{
						aoRebuiltList.Add(line2);
					}
				}
				file.Close();

				// ----------------------
				// ReUpload each entry...
				// ----------------------
				bool bSuccess;
				foreach (string strEntry in aoRebuiltList)
				{
					bSuccess = CreateObject(strBucketName, strFolder, strEntry);
				}

				// -------------------
				// Success...
				// -------------------
				return true;
			}
			catch (Exception)
			{
				// Failure...
				return false;
			}
		}
		// ************************************
		// 01. Base Codes.
		// ************************************
		public static bool IsDownloadCompleted
		{
			get { return s_bIsDownloadCompleted; }
			set { s_bIsDownloadCompleted = value; }
		}
		public static bool IsUploadCompleted
		{
			get { return s_bIsUploadCompleted; }
			set { s_bIsUploadCompleted = value; }
		}

		public static void notused_UploadFile(string filePath, string toPath)
		{
			try
			{
				//upload the file on the cloud					
				TransferUtility file_process = new TransferUtility(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, Amazon.RegionEndpoint.USEast1);
				AsyncCallback callback = new AsyncCallback(notused_uploadComplete);
				TransferUtilityUploadRequest request = new TransferUtilityUploadRequest();
				request.FilePath = filePath;
				request.BucketName = bucketName;
				request.Key = toPath;
				request.StorageClass = S3StorageClass.ReducedRedundancy;	// slightly cheaper storage
				request.CannedACL = S3CannedACL.PublicRead;
				Task ans = file_process.UploadAsync(request).ContinueWith(t => { callback(t); t.GetAwaiter().GetResult(); });
				ans.GetAwaiter().GetResult();
			}
			catch (AmazonS3Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(e.Message.ToString());
			}
		}
		private static void notused_uploadComplete(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				TopMostMessageBox.Show("The file has been successfully uploaded...", "Upload Complete",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		public static void notused_DownloadFile(string filePath, string toPath)
		{
			try
			{
				//download the file from the cloud					
				TransferUtility fileDownload = new TransferUtility(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, Amazon.RegionEndpoint.USEast1);
				AsyncCallback downloadCallback = new AsyncCallback(notused_downloadComplete);
				TransferUtilityDownloadRequest request = new TransferUtilityDownloadRequest();
				request.FilePath = filePath;
				request.BucketName = bucketName;
				request.Key = toPath;
				Task ans = fileDownload.DownloadAsync(request).ContinueWith(t => { downloadCallback(t); t.GetAwaiter().GetResult(); });
				ans.GetAwaiter().GetResult();
			}
			catch (AmazonS3Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(e.Message.ToString());
			}
		}
		private static void notused_downloadComplete(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				TopMostMessageBox.Show("The remote file has been successfully downloaded...", "Download Complete",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		public static string notused_GetBucketName()
		{
			string strBucketName = "";
			switch (OurS3File)
			{
			case WhichS3File.LicenseKeyBaseCodes:
			case WhichS3File.ClearWavesActivations:
			case WhichS3File.ClearWavesDeactivations:
			case WhichS3File.ClearWavesLicenseKeys:
			case WhichS3File.TouchstoneProActivations:
			case WhichS3File.TouchstoneProDeactivations:
			case WhichS3File.TouchstoneProLicenseKeys:
			case WhichS3File.IntermodAssistActivations:
			case WhichS3File.IntermodAssistDeactivations:
			case WhichS3File.IntermodAssistLicenseKeys:
			case WhichS3File.WifiSurveyorActivations:
			case WhichS3File.WifiSurveyorDeactivations:
			case WhichS3File.WifiSurveyorLicenseKeys:
			case WhichS3File.TouchstoneMobileActivations:
			case WhichS3File.TouchstoneMobileDeactivations:
			case WhichS3File.TouchstoneMobileLicenseKeys:
				strBucketName = "example-software-registration";
				break;
			default:
				break;
			}
			return strBucketName;
		}
		public static string notused_GetKeyName()
		{
			string strKeyPartial = "";
			switch (OurS3File)
			{
				case WhichS3File.LicenseKeyBaseCodes:
					strKeyPartial = "base-codes.txt";
					break;
				case WhichS3File.ClearWavesActivations:
					strKeyPartial = "clearwaves-activations.txt";
					break;
				case WhichS3File.ClearWavesDeactivations:
					strKeyPartial = "clearwaves-deactivations.txt";
					break;
				case WhichS3File.ClearWavesLicenseKeys:
					strKeyPartial = "clearwaves-keys.txt";
					break;
				case WhichS3File.TouchstoneProActivations:
					strKeyPartial = "touchstonepro-activations.txt";
					break;
				case WhichS3File.TouchstoneProDeactivations:
					strKeyPartial = "touchstonepro-deactivations.txt";
					break;
				case WhichS3File.TouchstoneProLicenseKeys:
					strKeyPartial = "touchstonepro-keys.txt";
					break;
				case WhichS3File.IntermodAssistActivations:
					strKeyPartial = "intermodassist-activations.txt";
					break;
				case WhichS3File.IntermodAssistDeactivations:
					strKeyPartial = "intermodassist-deactivations.txt";
					break;
				case WhichS3File.IntermodAssistLicenseKeys:
					strKeyPartial = "intermodassist-keys.txt";
					break;
				case WhichS3File.WifiSurveyorActivations:
					strKeyPartial = "wifisurveyor-activations.txt";
					break;
				case WhichS3File.WifiSurveyorDeactivations:
					strKeyPartial = "wifisurveyor-deactivations.txt";
					break;
				case WhichS3File.WifiSurveyorLicenseKeys:
					strKeyPartial = "wifisurveyor-keys.txt";
					break;
			default:
				break;
			}
			return strKeyPartial;
		}
		public static string notused_GetLocalWorkFolder()
		{
			string strLocalWorkFolder = "";
			switch (OurS3File)
			{
				case WhichS3File.LicenseKeyBaseCodes:
				case WhichS3File.ClearWavesActivations:
				case WhichS3File.ClearWavesDeactivations:
				case WhichS3File.ClearWavesLicenseKeys:
				case WhichS3File.TouchstoneProActivations:
				case WhichS3File.TouchstoneProDeactivations:
				case WhichS3File.TouchstoneProLicenseKeys:
				case WhichS3File.IntermodAssistActivations:
				case WhichS3File.IntermodAssistDeactivations:
				case WhichS3File.IntermodAssistLicenseKeys:
			case WhichS3File.WifiSurveyorActivations:
			case WhichS3File.WifiSurveyorDeactivations:
			case WhichS3File.WifiSurveyorLicenseKeys:
				strLocalWorkFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TrackerDB";
				break;
			default:
				break;
			}
			return strLocalWorkFolder;
		}
		//
		// Generic functions for Activation, Deactivation, and Site License Key files...
		//
		public static bool notused_IsValidS3File()
		{
			switch (OurS3File)
			{
				case WhichS3File.LicenseKeyBaseCodes:
				case WhichS3File.ClearWavesActivations:
				case WhichS3File.ClearWavesDeactivations:
				case WhichS3File.ClearWavesLicenseKeys:
				case WhichS3File.TouchstoneProActivations:
				case WhichS3File.TouchstoneProDeactivations:
				case WhichS3File.TouchstoneProLicenseKeys:
				case WhichS3File.IntermodAssistActivations:
				case WhichS3File.IntermodAssistDeactivations:
				case WhichS3File.IntermodAssistLicenseKeys:
			case WhichS3File.WifiSurveyorActivations:
			case WhichS3File.WifiSurveyorDeactivations:
			case WhichS3File.WifiSurveyorLicenseKeys:
				return true;
			}
			return false;
		}
		public static bool notused_DownloadRegistrationFile(ref string strLocalFullPathname)
		{

			if (notused_IsValidS3File() == false) return false;
			string strLocalWorkFolder = notused_GetLocalWorkFolder();
			if (Directory.Exists(strLocalWorkFolder) == false) Directory.CreateDirectory(strLocalWorkFolder);
			if (Directory.Exists(strLocalWorkFolder) == false)
			{
				KryptonMessageBox.Show(string.Format("Could not create local work folder: {0}", strLocalWorkFolder), "ERROR -- Work Folder",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			strLocalFullPathname = notused_GetLocalWorkFolder() + "\\" + notused_GetKeyName();
			try
			{
				if (System.IO.File.Exists(strLocalFullPathname) == true) System.IO.File.Delete(strLocalFullPathname);
				//download the file from the cloud					
				TransferUtility fileDownload = new TransferUtility(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, Amazon.RegionEndpoint.USEast1);
				AsyncCallback downloadCallback = new AsyncCallback(notused_downloadComplete_Registration);
				TransferUtilityDownloadRequest request = new TransferUtilityDownloadRequest();
				request.FilePath = strLocalFullPathname;
				request.BucketName = notused_GetBucketName();
				request.Key = notused_GetKeyName();
				IsDownloadCompleted = false;

				Task ans = fileDownload.DownloadAsync(request).ContinueWith(t => { downloadCallback(t); t.GetAwaiter().GetResult(); });
				ans.GetAwaiter().GetResult();
			}
			catch (AmazonS3Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			notused_WaitForDownloadToComplete(5000);
			if ((IsDownloadCompleted == true) && (System.IO.File.Exists(strLocalFullPathname) == true))
			{
				return true;
			}
			return false;
		}
		public static bool notused_UploadRegistrationFile()
		{
			if (notused_IsValidS3File() == false) return false;
			string strLocalFullPathname = notused_GetLocalWorkFolder() + "\\" + notused_GetKeyName();
			if (System.IO.File.Exists(strLocalFullPathname) == false)
			{
				KryptonMessageBox.Show(string.Format("The local file does not exist: {0}", strLocalFullPathname), "ERROR -- Missing File",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			try
			{
				//upload the file on the cloud
				TransferUtility fileTransferUtility_Registration = new TransferUtility(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, Amazon.RegionEndpoint.USEast1);
				AsyncCallback uploadCallback_Registration = new AsyncCallback(notused_uploadComplete_Registration);
				TransferUtilityUploadRequest request3 = new TransferUtilityUploadRequest();
				request3.FilePath = strLocalFullPathname;
				request3.BucketName = notused_GetBucketName();
				request3.Key = notused_GetKeyName();
				request3.StorageClass = S3StorageClass.ReducedRedundancy;
				request3.CannedACL = S3CannedACL.PublicRead;
				IsUploadCompleted = false;

				Task ans = fileTransferUtility_Registration.UploadAsync(request3).ContinueWith(t => { uploadCallback_Registration(t); t.GetAwaiter().GetResult(); });
				ans.GetAwaiter().GetResult();
			}
			catch (AmazonS3Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			notused_WaitForUploadToComplete(5000);
			if (IsUploadCompleted == true)
			{
				return true;
			}

			return false;
		}
		private static bool notused_WaitForDownloadToComplete(int iDelayMSec)
		{
			DateTime dtStart = DateTime.Now;
			TimeSpan tsDiff = DateTime.Now - dtStart;
			int iDiffInMSec = 0;
			while (IsDownloadCompleted == false)
			{
				if (IsDownloadCompleted == true) return true;
				tsDiff = DateTime.Now - dtStart;
				iDiffInMSec = (int)tsDiff.TotalMilliseconds;
				if (iDiffInMSec > iDelayMSec) break;
				System.Threading.Thread.Sleep(500);
			}
			return IsDownloadCompleted;
		}
		private static bool notused_WaitForUploadToComplete(int iDelayMSec)
		{
			DateTime dtStart = DateTime.Now;
			TimeSpan tsDiff = DateTime.Now - dtStart;
			int iDiffInMSec = 0;
			while (IsUploadCompleted == false)
			{
				if (IsUploadCompleted == true) return true;
				tsDiff = DateTime.Now - dtStart;
				iDiffInMSec = (int)tsDiff.TotalMilliseconds;
				if (iDiffInMSec > iDelayMSec) break;
				System.Threading.Thread.Sleep(500);
			}
			return IsUploadCompleted;
		}
		private static void notused_downloadComplete_Registration(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				IsDownloadCompleted = true;
			}
		}
		private static void notused_uploadComplete_Registration(IAsyncResult result)
		{
			if (result.IsCompleted)
			{
				IsUploadCompleted = true;
			}
		}

		// ************************************
		// EMAIL SECTION...
		// ************************************
		static private string s_strSmtpMailServer = "mail.vendor.example";
		static public string SmtpMailServer
		{
			get { return s_strSmtpMailServer; }
			set { s_strSmtpMailServer = value; }
		}
		static private string s_strSmtpSender = "support@vendor.example";
		static public string SmtpSender
		{
			get { return s_strSmtpSender; }
			set { s_strSmtpSender = value; }
		}
		static private string s_strSmtpPort = "587";
		static public string SmtpPort
		{
			get { return s_strSmtpPort; }
			set { s_strSmtpPort = value; }
		}
		static private string s_strSmtpUsesSSL = "false";
		static public string SmtpUsesSSL
		{
			get { return s_strSmtpUsesSSL; }
			set { s_strSmtpUsesSSL = value; }
		}
		static private string s_strEmailPassword = "YOUR_SMTP_PASSWORD";
		static public string EmailPassword
		{
			get { return s_strEmailPassword; }
			set { s_strEmailPassword = value; }
		}
		static private string m_strFromName = "Example Software";
		public static string FromName
		{
			get { return m_strFromName; }
			set { m_strFromName = value; }
		}
		private static string m_strFromAddress = "support@vendor.example";
		public static string FromAddress
		{
			get { return m_strFromAddress; }
			set { m_strFromAddress = value; }
		}
		private static string m_strHtmlMessage = "";
		public static string HtmlMessage
		{
			get { return m_strHtmlMessage; }
			set { m_strHtmlMessage = value; }
		}
		private static string m_strEmailSubject = "";
		public static string EmailSubject
		{
			get { return m_strEmailSubject; }
			set { m_strEmailSubject = value; }
		}
		private static string m_strEmailTitle = "";
		public static string EmailTitle
		{
			get { return m_strEmailTitle; }
			set { m_strEmailTitle = value; }
		}

		private static string m_strDownloadLink = "";
		public static string DownloadLink
		{
			get { return m_strDownloadLink; }
			set { m_strDownloadLink = value; }
		}
		private static string m_strDebugMessage1 = "None";
		public static string DebugMessage1
		{
			get { return m_strDebugMessage1; }
			set { m_strDebugMessage1 = value; }
		}
		private static string m_strDebugMessage2 = "None";
		public static string DebugMessage2
		{
			get { return m_strDebugMessage2; }
			set { m_strDebugMessage2 = value; }
		}

		public static bool InternalSendMessage_GenerateLicenseKey(string strActivationEmail, string strLicenseKey)
		{

			try
			{
				// -----------------------------
				// Setup message...
				// -----------------------------
				EmailTitle = "License Key -- Generated";
				EmailSubject = "From PriviVex: A new license key has just been generated";
				if (strLicenseKey.Contains("TCHPRO-")) DownloadLink = "http://downloads.vendor.example/TouchstonePro_Setup.exe";
				else if (strLicenseKey.Contains("CWAVES-")) DownloadLink = "http://downloads.vendor.example/ClearWaves_Setup.exe";
				else if (strLicenseKey.Contains("IMD-")) DownloadLink = "http://downloads.vendor.example/IntermodAssist_Setup.exe";
				else if (strLicenseKey.Contains("WIFISRV-")) DownloadLink = "http://downloads.vendor.example/WifiSurveyor_Setup.exe";
				else if (strLicenseKey.Contains("TCHMBL-")) DownloadLink = "https://play.google.com/store/apps/details?id=com.example.touchstone";
				else DownloadLink = "*** ERROR -- unknown";
				HtmlMessage = "";
				HtmlMessage += "<body>";
				HtmlMessage += "<div style=\"background-color:#f5f5f5;	width:100%;	-webkit-text-size-adjust:none !important;	margin:0;padding: 30px 0 30px 0;\">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" height=\"100%\" width=\"100%\" style=\"border: 0px solid; \">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td align=\"center\" valign=\"top\" style=\"text-align: center; vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"600\" id=\"me41935template_container\" style=\"-webkit-box-shadow:0 0 0 3px rgba(0,0,0,0.025) !important;	box-shadow:0 0 0 3px rgba(0,0,0,0.025) !important;	-webkit-border-radius:6px !important;	border-radius:6px !important;background-color: #fdfdfd;	border: 1px solid #dcdcdc;	-webkit-border-radius:6px !important;	border-radius:6px !important;\">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td align=\"center\" valign=\"top\" style=\"text-align: center; vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"600\" id=\"me41935template_header\" style=\"border: 0px solid; background-color: #557da1;	color: #ffffff;	-webkit-border-top-left-radius:6px !important;	-webkit-border-top-right-radius:6px !important;	border-top-left-radius:6px !important;	border-top-right-radius:6px !important;	border-bottom: 0;	font-family:Arial;	font-weight:bold;	line-height:100%;	vertical-align:middle;\" bgcolor=\"#557da1\">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td style=\"margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<h1 style=\"color: #ffffff;	margin:0;	padding: 28px 24px;	text-shadow: 0 1px 0 #7797b4;	display:block;	font-family:Arial;	font-size:30px;	font-weight:bold;	text-align:left;	line-height: 150%;\">" + EmailTitle + "</h1>";
				HtmlMessage += "</td>";
				HtmlMessage += "</tr>";
				HtmlMessage += "</table>";
				HtmlMessage += "</td>";
				HtmlMessage += "</tr>";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td align=\"center\" valign=\"top\" style=\"text-align: center; vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"600\" id=\"me41935template_body\" style=\"border: 0px solid; \">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td valign=\"top\" style=\"vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; 	background-color: #fdfdfd;	-webkit-border-radius:6px !important;	border-radius:6px !important;\">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"20\" cellspacing=\"0\" width=\"100%\" style=\"border: 0px solid; \">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td valign=\"top\" style=\"vertical-align: top; margin: 0px; padding: 20px; border: 0px solid; \">";
				HtmlMessage += "<div style=\"color: #737373;	font-family:Arial;	font-size:14px;	line-height:150%;	text-align:left;\">";
				HtmlMessage += "<p>Example Software,</p>";
				HtmlMessage += "<p>";
				HtmlMessage += "A new license key has just been generated by PriviVex." +
								"</p>";
				HtmlMessage += "<p>";

				HtmlMessage += "<b>Software License Information:</b>" + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Activation Email:</b> {0}", strActivationEmail) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>License Key:</b> {0}", strLicenseKey) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Download Link:</b> {0}", DownloadLink) + "<br/>";
				HtmlMessage += "</p>";

				HtmlMessage += "</div>";
				HtmlMessage += "</div>";
				HtmlMessage += "</body>";

				//
				// Send to the internal address...
				//
				SendHtmlMessage("owner@vendor.example");
			}
			catch (Exception)
			{
				//
				// Error...
				//
				return false;
			}
			return true;
		}
		public static bool InternalSendMessage_ValidateLicenseKey(string strActivationEmail, string strLicenseKey, LicenseErrorCode eErrorCode)
		{

			try
			{

				// -----------------------------
				// Get Assembly Info (Name + Version)
				// -----------------------------
				string strAssemblyName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name.ToString();
				string strAssemblyVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

				// -----------------------------
				// Setup ErrorMessage...
				// -----------------------------
				string strErrorMessage = "";
				switch (eErrorCode)
				{
					case LicenseErrorCode.TestOnlyLicenseKey:
						strErrorMessage = "Error: Test License Key";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InvalidLicenseKey:
						strErrorMessage = "Error: Invalid License Key";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ExceededMaxActivations:
						strErrorMessage = "Error: Maximum Activations Exceeded";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InternalError:
						strErrorMessage = "Error: Internal Error";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InvalidRequest:
						strErrorMessage = "Error: Invalid Request";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.NoInternetConnection:
						strErrorMessage = "Error: No Internet Connection";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.RemoteNameCouldNotBeResolved:
						strErrorMessage = "Error: Remote Name Could Not Be Resolved";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.PoorlyFormattedLicenseKey:
						strErrorMessage = "Error: Poorly-formatted license key";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InvalidProductId:
						strErrorMessage = "Error: Invalid Product ID";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.LicenseKeyTooShort:
						strErrorMessage = "Error: License Key Too Short";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InvalidLicenseServer:
						strErrorMessage = "Error: Invalid License Server";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode101:
						strErrorMessage = "Error: License Key / Product Mismatch [ErrCode 101]";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode102:
						strErrorMessage = "Error: License Key / Product Mismatch [ErrCode 102]";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode103:
						strErrorMessage = "Error: License Key / Product Mismatch [ErrCode 103]";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode104:
						strErrorMessage = "Error: License Key / Product Mismatch [ErrCode 104]";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InvalidMachineId:
						strErrorMessage = "Error: Machine ID / GUID Mismatch";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.InvalidActivationEmail:
						strErrorMessage = "Error: Invalid Activation Email";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.FailedToUploadRebuiltList:
						strErrorMessage = "Error: Upload Rebuilt List";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.FailedToDownloadActivationFile:
						strErrorMessage = "Error: Download Activation File";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.FailedToUploadActivationFile:
						strErrorMessage = "Error: Upload Activation File";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ExceptionValidateLicenseKeyV2:
						strErrorMessage = "Error: Exception Validate License Key";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode109:
						strErrorMessage = "Error: Test-Only License Key";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.FailedToDownloadLicenseKeyFile:
						strErrorMessage = "Error: Download License Key File";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.RequestTimeTooSkewed:
						strErrorMessage = "Error: Request Time Too Skewed";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode114:
						strErrorMessage = "Error: Licensing ErrCode 114";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode115:
						strErrorMessage = "Error: Licensing ErrCode 115";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode116:
						strErrorMessage = "Error: Licensing ErrCode 116";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode117:
						strErrorMessage = "Error: Licensing ErrCode 117";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode118:
						strErrorMessage = "Error: Licensing ErrCode 118";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode119:
						strErrorMessage = "Error: Licensing ErrCode 119";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.ErrorCode120:
						strErrorMessage = "Error: Licensing ErrCode 120";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
					case LicenseErrorCode.Success:
						strErrorMessage = "Success";
						EmailTitle = "License Key -- Validation SUCCEEDED";
						EmailSubject = "From " + strAssemblyName + ": Activation SUCCEEDED";
						break;
					case LicenseErrorCode.Unknown:
					default:
						strErrorMessage = "Error: Unknown";
						EmailTitle = "License Key -- Validation FAILED";
						EmailSubject = "From " + strAssemblyName + ": Activation FAILED";
						break;
				}

				// -----------------------------
				// Setup message...
				// -----------------------------
				HtmlMessage = "";
				HtmlMessage += "<body>";
				HtmlMessage += "<div style=\"background-color:#f5f5f5;	width:100%;	-webkit-text-size-adjust:none !important;	margin:0;padding: 30px 0 30px 0;\">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" height=\"100%\" width=\"100%\" style=\"border: 0px solid; \">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td align=\"center\" valign=\"top\" style=\"text-align: center; vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"600\" id=\"me41935template_container\" style=\"-webkit-box-shadow:0 0 0 3px rgba(0,0,0,0.025) !important;	box-shadow:0 0 0 3px rgba(0,0,0,0.025) !important;	-webkit-border-radius:6px !important;	border-radius:6px !important;background-color: #fdfdfd;	border: 1px solid #dcdcdc;	-webkit-border-radius:6px !important;	border-radius:6px !important;\">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td align=\"center\" valign=\"top\" style=\"text-align: center; vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"600\" id=\"me41935template_header\" style=\"border: 0px solid; background-color: #557da1;	color: #ffffff;	-webkit-border-top-left-radius:6px !important;	-webkit-border-top-right-radius:6px !important;	border-top-left-radius:6px !important;	border-top-right-radius:6px !important;	border-bottom: 0;	font-family:Arial;	font-weight:bold;	line-height:100%;	vertical-align:middle;\" bgcolor=\"#557da1\">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td style=\"margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<h1 style=\"color: #ffffff;	margin:0;	padding: 28px 24px;	text-shadow: 0 1px 0 #7797b4;	display:block;	font-family:Arial;	font-size:30px;	font-weight:bold;	text-align:left;	line-height: 150%;\">" + EmailTitle + "</h1>";
				HtmlMessage += "</td>";
				HtmlMessage += "</tr>";
				HtmlMessage += "</table>";
				HtmlMessage += "</td>";
				HtmlMessage += "</tr>";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td align=\"center\" valign=\"top\" style=\"text-align: center; vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; \">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"600\" id=\"me41935template_body\" style=\"border: 0px solid; \">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td valign=\"top\" style=\"vertical-align: top; margin: 0px; padding: 0px; border: 0px solid; 	background-color: #fdfdfd;	-webkit-border-radius:6px !important;	border-radius:6px !important;\">";
				HtmlMessage += "<table border=\"0\" cellpadding=\"20\" cellspacing=\"0\" width=\"100%\" style=\"border: 0px solid; \">";
				HtmlMessage += "<tr>";
				HtmlMessage += "<td valign=\"top\" style=\"vertical-align: top; margin: 0px; padding: 20px; border: 0px solid; \">";
				HtmlMessage += "<div style=\"color: #737373;	font-family:Arial;	font-size:14px;	line-height:150%;	text-align:left;\">";
				HtmlMessage += "<p>Example Software,</p>";
				HtmlMessage += "<p>";
				if (strLicenseKey.Contains("TCHPRO-")) HtmlMessage +=
					"A license key has just been validated by Touchstone-Pro." +
					"</p>";
				else if (strLicenseKey.Contains("CWAVES-")) HtmlMessage += 
					"A license key has just been validated by Clear Waves." +
					"</p>";
				else if (strLicenseKey.Contains("IMD-")) HtmlMessage += 
					"A license key has just been validated by Intermod Assist." +
					"</p>";
				else if (strLicenseKey.Contains("WIFISRV-")) HtmlMessage +=
					"A license key has just been validated by WifiSurveyor." +
					"</p>";
				else HtmlMessage += "*** ERROR -- unknown" +
					"</p>";
				HtmlMessage += "<p>";

				HtmlMessage += "<b>Software License Information:</b>" + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Activation Email:</b> {0}", strActivationEmail) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>License Key:</b> {0}", strLicenseKey) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Application Version:</b> {0}", strAssemblyVersion) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Error Message:</b> {0}", strErrorMessage) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Debug Message #1:</b> {0}", DebugMessage1) + "<br/>";
				HtmlMessage += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;<b>Debug Message #2:</b> {0}", DebugMessage2) + "<br/>";
				HtmlMessage += "</p>";

				HtmlMessage += "</div>";
				HtmlMessage += "</div>";
				HtmlMessage += "</body>";

				//
				// Send to the internal address...
				//
				SendHtmlMessage("owner@vendor.example");
			}
			catch (Exception)
			{
				//
				// Error...
				//
				return false;
			}
			return true;
		}
		static private void SendHtmlMessage(string strToAddress)
		{
			try
			{
				SmtpClient smtp = new SmtpClient(SmtpMailServer);
				// SetUP Smtp Client...
				smtp.EnableSsl = false;					// Set to True when using Port=587.
				if (SmtpUsesSSL.Contains("true")) smtp.EnableSsl = true;
				int iPort = 26;
				Int32.TryParse(SmtpPort, out iPort);
				smtp.Port = iPort;
				smtp.UseDefaultCredentials = false;
				NetworkCredential SMTPUserInfo = new NetworkCredential(FromAddress, EmailPassword);
				smtp.Credentials = SMTPUserInfo;
				//
				// Final preparation...
				//
				MailAddress fromAddress = new MailAddress(FromAddress, FromName);
				MailAddress toAddress = new MailAddress(strToAddress, "");
				MailMessage message = new MailMessage(fromAddress, toAddress);
				MailAddress replyAddress = new MailAddress(FromAddress);
				message.ReplyTo = replyAddress;
				message.Subject = EmailSubject.ToString();
				message.SubjectEncoding = System.Text.Encoding.UTF8;
				message.Body = HtmlMessage.ToString();
				message.BodyEncoding = System.Text.Encoding.UTF8;
				message.IsBodyHtml = true;
				smtp.Send(message);						// This part blocks...
			}
			catch (SmtpException ex)
			{
				KryptonMessageBox.Show("Smtp Exception has occured: " + ex.Message,
						"Send Mail Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				KryptonMessageBox.Show("Exception has occured: " + ex.Message,
						"Send Mail Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ************************************
		// UTILITIES
		// ************************************
		public static string Reverse(string s)
		{
			char[] charArray = s.ToCharArray();
			System.Array.Reverse(charArray);
			return new string(charArray);
		}

		public static WhichS3File GetS3LicenseKeyFile(string strProductId)
		{
			WhichS3File eS3LicenseKeyFile = WhichS3File.Unknown;
			switch (strProductId)
			{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
					eS3LicenseKeyFile = WhichS3File.ClearWavesLicenseKeys;
					break;
				case "TOUCHSTONE-PRO":
					eS3LicenseKeyFile = WhichS3File.TouchstoneProLicenseKeys;
					break;
				case "INTERMODASSIST":
					eS3LicenseKeyFile = WhichS3File.IntermodAssistLicenseKeys;
					break;
			case "WIFISURVEYOR":
				eS3LicenseKeyFile = WhichS3File.WifiSurveyorLicenseKeys;
				break;
			}
			return eS3LicenseKeyFile;
		}
		public static WhichS3File GetS3ActivationFile(string strProductId)
		{
			WhichS3File eS3ActivationFile = WhichS3File.Unknown;
			switch (strProductId)
			{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
				eS3ActivationFile = WhichS3File.ClearWavesActivations;
					break;
				case "TOUCHSTONE-PRO":
				eS3ActivationFile = WhichS3File.TouchstoneProActivations;
					break;
				case "INTERMODASSIST":
				eS3ActivationFile = WhichS3File.IntermodAssistActivations;
					break;
			case "WIFISURVEYOR":
				eS3ActivationFile = WhichS3File.WifiSurveyorActivations;
				break;
			}
			return eS3ActivationFile;
		}
		public static WhichS3File GetS3DeactivationFile(string strProductId)
		{
			WhichS3File eS3DeactivationFile = WhichS3File.Unknown;
			switch (strProductId)
			{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
				eS3DeactivationFile = WhichS3File.ClearWavesDeactivations;
					break;
				case "TOUCHSTONE-PRO":
				eS3DeactivationFile = WhichS3File.TouchstoneProDeactivations;
					break;
				case "INTERMODASSIST":
				eS3DeactivationFile = WhichS3File.IntermodAssistDeactivations;
					break;
			case "WIFISURVEYOR":
				eS3DeactivationFile = WhichS3File.WifiSurveyorDeactivations;
				break;
			}
			return eS3DeactivationFile;
		}

		public static LicenseErrorCode yesused_ValidateLicenseKeyV2(string strProductId, string strLicensedKey, string strLicensedEmail, bool bIsConnectedToInternet, string strMachineGuid)
		{
			LicenseErrorCode eRetCode = LicenseErrorCode.Unknown;
			string strDefaultDatabase = "";

			System.Text.RegularExpressions.Match m;

			try
			{
				DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #1";
				switch (strProductId)
				{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: CLEARWAVES: you are here #2";
					OurS3File = WhichS3File.ClearWavesLicenseKeys;
					if (strLicensedKey.Contains("CWAVES-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				case "TOUCHSTONE-PRO":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: TOUCHSTONE-PRO: you are here #2";
					OurS3File = WhichS3File.TouchstoneProLicenseKeys;
					if (strLicensedKey.Contains("TCHPRO-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				case "INTERMODASSIST":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: INTERMODASSIST: you are here #2";
					OurS3File = WhichS3File.IntermodAssistLicenseKeys;
					if (strLicensedKey.Contains("IMD-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				case "WIFISURVEYOR":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: WIFISURVEYOR: you are here #2";
					OurS3File = WhichS3File.WifiSurveyorLicenseKeys;
					if (strLicensedKey.Contains("WIFISRV-") == false)
					{
						eRetCode = LicenseErrorCode.PoorlyFormattedLicenseKey;
						return eRetCode;
					}
					break;
				default:
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: default: you are here #2";
					eRetCode = LicenseErrorCode.InvalidProductId;
					return eRetCode;
				}

				// ------------------------------------
				// Simple check if key is valid
				// ------------------------------------
				if (strLicensedKey.Contains("TCHPRO-"))
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: TCHPRO-: you are here #3";
					strProductId = "TOUCHSTONE-PRO";
				}
				else if (strLicensedKey.Contains("CWAVES-"))
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: CWAVES-: you are here #3";
					strProductId = "CLEARWAVES";
					if (strLicensedKey.Contains("-TEST-")) strProductId = "CLEARWAVES-TEST";
					if (strLicensedKey.Contains("-SH-")) strProductId = "CLEARWAVES-SH";
					if (strLicensedKey.Contains("-RFV-")) strProductId = "CLEARWAVES-RFV";
				}
				else if (strLicensedKey.Contains("IMD-"))
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: IMD-: you are here #3";
					strProductId = "INTERMODASSIST";
				}
				else if (strLicensedKey.Contains("WIFISRV-"))
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: WIFISRV-: you are here #3";
					strProductId = "WIFISURVEYOR";
				}
				else
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: other: you are here #3";
					eRetCode = LicenseErrorCode.InvalidProductId;
					return eRetCode;
				}
				eRetCode = LicenseErrorCode.Success;

				// ------------------------------------
				// If the machine is offline, the only hope
				// of validation is if the license key contains
				// the GUID of the machine it's running on.
				// ------------------------------------
				DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #4";
				if (bIsConnectedToInternet == false)
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #5";
					if (strLicensedKey.Contains("-GUID-") == false)
					{
						eRetCode = LicenseErrorCode.NoInternetConnection;
						return eRetCode;
					}
				}

				// ------------------------------------
				// Start validating...
				// ------------------------------------
				DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #6";
				switch (strProductId)
				{
				case "CLEARWAVES":
				case "CLEARWAVES-SH":
				case "CLEARWAVES-RFV":
				case "CLEARWAVES-TEST":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: CLEARWAVES: you are here #7";
					strDefaultDatabase = "clearwaves-keys";
					if (strLicensedKey.Contains("CWAVES-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode101;
						return eRetCode;
					}
					break;
				case "TOUCHSTONE-PRO":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: TOUCHSTONE-PRO: you are here #7";
					strDefaultDatabase = "touchstonepro-keys";
					if (strLicensedKey.Contains("TCHPRO-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode102;
						return eRetCode;
					}
					break;
				case "INTERMODASSIST":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: INTERMODASSIST: you are here #7";
					strDefaultDatabase = "intermodassist-keys";
					if (strLicensedKey.Contains("IMD-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode103;
						return eRetCode;
					}
					break;
				case "WIFISURVEYOR":
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: WIFISURVEYOR: you are here #7";
					strDefaultDatabase = "wifisurveyor-keys";
					if (strLicensedKey.Contains("WIFISRV-") == false)
					{
						eRetCode = LicenseErrorCode.ErrorCode103;
						return eRetCode;
					}
					break;
				default:
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: default: you are here #7";
					eRetCode = LicenseErrorCode.ErrorCode104;
					return eRetCode;
				}


				// ------------------------------------
				// Start validating...
				// ------------------------------------
				DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #8";
				if (strLicensedKey.Contains("-GUID-"))
				{
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #9";
					m = System.Text.RegularExpressions.Regex.Match(strLicensedKey, @"([A-Z]+)(-GUID-)([\w\.\-]+)", RegexOptions.IgnoreCase);
					if (m.Success)
					{
						if (4 == m.Groups.Count)
						{
							string strReverseGuid = m.Groups[3].Value.ToString();
							string strOriginalGuid;
							strOriginalGuid = Reverse(strReverseGuid);
							if (strMachineGuid.Equals(strOriginalGuid, StringComparison.OrdinalIgnoreCase) == false)
							{
								eRetCode = LicenseErrorCode.InvalidMachineId;
								return eRetCode;
							}
							else
							{
								// GUID was successfully matched to the local license key.
								eRetCode = LicenseErrorCode.Success;
								return eRetCode;
							}
						}
					}
				}
				else
				{
					// ------------------------------------
					// Look up the LicenseKeys in S3...
					// ------------------------------------
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #10";
					OurS3File = GetS3LicenseKeyFile(strProductId);
					DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #11";
					eRetCode = LookupObject("example-software-registration", strDefaultDatabase, strLicensedEmail, strLicensedKey);
				}


				// ---------------------------------
				// Check for "test only" license keys.
				// ---------------------------------
				DebugMessage1 = "yesused_ValidateLicenseKeyV2: you are here #12";
				if (strLicensedKey.Contains("-TEST-"))
				{
					eRetCode = LicenseErrorCode.ErrorCode109;
					DataGlobals.IsTestOnlyLicenseKey = true;
					return eRetCode;
				}

				// -------------------------------------
				// Return with success...
				// -------------------------------------
				return eRetCode;
			}
			catch (Exception ex)
			{
				DebugMessage2 = "yesused_ValidateLicenseKeyV2: " + ex.Message.ToString();
				eRetCode = LicenseErrorCode.ExceptionValidateLicenseKeyV2;
				if (ex.Message.ToString().ToLower().Contains("difference between"))
				{
					eRetCode = LicenseErrorCode.RequestTimeTooSkewed;
				}
			}
			return eRetCode;
		}
	}
}
