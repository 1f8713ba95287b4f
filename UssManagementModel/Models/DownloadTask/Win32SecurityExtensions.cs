/*
 * Resolves a string SID to a "DOMAIN\name" account string through the Windows LookupAccountSid
 * API. The SID is converted to its binary form, and the call is first tried with the builders'
 * default buffers. On an insufficient-buffer error, the buffers are grown to the sizes the API
 * reported and the call is repeated. Any remaining error gives an empty string.
 */
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows;

namespace UssManagement.Models
{
	internal static class Win32SecurityExtensions
	{
		private const int NO_ERROR = 0;
		/// <summary>
		/// This Win32 error means a buffer was too small; LookupAccountSid then writes the required
		/// lengths into the cch arguments.
		/// </summary>
		private const int ERROR_INSUFFICIENT_BUFFER = 122;

		[DllImport("advapi32.dll", EntryPoint = "LookupAccountSid", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern bool LookupAccountSid(
		string lpSystemName,
		[MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
		StringBuilder lpName,
		ref uint cchName,
		StringBuilder ReferencedDomainName,
		ref uint cchReferencedDomainName,
		out SID_NAME_USE peUse);
		
		private enum SID_NAME_USE
		{
			SidTypeUser = 1,
			SidTypeGroup,
			SidTypeDomain,
			SidTypeAlias,
			SidTypeWellKnownGroup,
			SidTypeDeletedAccount,
			SidTypeInvalid,
			SidTypeUnknown,
			SidTypeComputer
		}
		
		public static string GetUsernameFromSID(string strSid)
		{
			var name = new StringBuilder();
			// The counts start at the builders' default capacity, and the API updates them in
			// place.
			uint cchName = (uint)name.Capacity;
			var referencedDomainName = new StringBuilder();
			uint cchReferencedDomainName = (uint)referencedDomainName.Capacity;
			// Throws for strings that are not valid SIDs; GetInitiatorDisplayName checks the
			// format before calling here.
			var securityIdentifier = new SecurityIdentifier(strSid);
			SID_NAME_USE sidUse;
			
			var sidByteArray = new byte[securityIdentifier.BinaryLength];
			securityIdentifier.GetBinaryForm(sidByteArray, 0);

			int err = NO_ERROR;
			if (!LookupAccountSid(null, sidByteArray, name, ref cchName, referencedDomainName, ref cchReferencedDomainName, out sidUse))
			{
				err = Marshal.GetLastWin32Error();
				if (err == ERROR_INSUFFICIENT_BUFFER)
				{
					// Grows both builders to the character counts reported by the failed call
					// before retrying.
					name.EnsureCapacity((int) cchName);
					referencedDomainName.EnsureCapacity((int) cchReferencedDomainName);
					err = NO_ERROR;
					if (!LookupAccountSid(null, sidByteArray, name, ref cchName, referencedDomainName, ref cchReferencedDomainName, out sidUse))
					{
						err = Marshal.GetLastWin32Error();
					}
				}
			}
			
			// Any other failure, such as a SID with no matching account, returns string.Empty,
			// which GetInitiatorDisplayName treats as "no name".
			if (err != NO_ERROR)
			{
				return string.Empty;
			}

			return $"{referencedDomainName}\\{name}";
		}
	}
}
