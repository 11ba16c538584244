/*
 * Wraps two native functions, one that fills a preamble string and one that encodes a string. It
 * picks the 64-bit or 32-bit DLL according to whether PROCESSOR_ARCHITECTURE contains 64. Each
 * call passes a fixed-size char buffer, turns it into a string and trims the trailing NUL
 * characters. A failure getting the preamble falls back to a fixed string, while a failure during
 * encoding propagates to the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.ManagementConsole.OfficeMaster {
	internal class CFadlib {
		
		/// <summary>
		/// Capacities, in characters, of the buffers handed to the DLL, passed as each call's
		/// length argument.
		/// </summary>
		const int MaxPreambleBuffer 	= 255;
		const int MaxEncodingBuffer 	= 800;

		public static string GetPrirozaCryptPreamble()
		{
			try {
				// Each branch calls the library that matches the process bitness.
				if (IsX64()) { //64
					char[] Preamble = new char[MaxPreambleBuffer];
					Preamble.Initialize();
					Fadlib64.GetPrirozaCryptPreamble(Preamble, MaxPreambleBuffer);
					string strPreamble = new string(Preamble);
					// TrimEnd drops the zero tail the DLL left unwritten, since a new char array
					// starts as all zeros.
					return strPreamble.TrimEnd('\0');
				} else { //32
					char[] Preamble = new char[MaxPreambleBuffer];
					Array.Clear(Preamble, 0, MaxPreambleBuffer);
					Fadlib32.GetPrirozaCryptPreamble(Preamble, MaxPreambleBuffer);
					string strPreamble = new string(Preamble);
					return strPreamble.TrimEnd('\0');
				}
			} catch {
				// Any exception, such as a DllNotFoundException when the library is absent,
				// returns this fixed fallback string.
				return "PBKDF2";
			}
		}
		
		public static string PrirozaEncrypt(string Source)
		{
			char[] Destination;
			if (IsX64()) { //64
				Destination = new char[MaxEncodingBuffer];
				Destination.Initialize();
				// The string's length comes from trimming trailing NULs, not from iRetLen.
				int iRetLen = Fadlib64.PrirozaEncrypt(Source, Destination, MaxEncodingBuffer);
				string strRet = new string(Destination);
				return strRet.TrimEnd('\0');
			} else { //32
				Destination = new char[MaxEncodingBuffer];
				Destination.Initialize();
				int 	iRetLen = Fadlib32.PrirozaEncrypt(Source, Destination, MaxEncodingBuffer);
				string	strRet = new string(Destination);
				return strRet.TrimEnd('\0');
			}
		}
		
        //////////////////////////////////////////////////////////////////////
        // Object is running on 64-bit platform.
        private static bool IsX64()
        {
        	// PROCESSOR_ARCHITECTURE reflects the process: AMD64 in a 64-bit process, but x86 in a
        	// 32-bit process under WOW64, so the chosen DLL matches the process bitness.
        	string env = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
        	if (env != null && env.Contains("64")) {
        		return true;
        	}
			return false;
        }
	}

	
	////////////////////////////////////////////////////////////
	// 32-bit fadlib
    internal class Fadlib32 {

        /// <summary>
        /// With CharSet.Ansi the char arrays cross as ANSI characters; Preamble is [In, Out], so
        /// the DLL's writes are copied back.
        /// </summary>
        [DllImport("fadlib232.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
        public static extern int GetPrirozaCryptPreamble([In, Out] char[] Preamble, [In] Int32 ccPreamble);

        /// <summary>
        /// Destination is [Out], so the filled buffer is copied back to the managed array after the
        /// call.
        /// </summary>
        [DllImport("fadlib232.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
        public static extern int PrirozaEncrypt([In] string Source, [Out] char[] Destination, [In] Int32 ccDestination);
            
    }

	////////////////////////////////////////////////////////////
	// 64-bit fadlib
    internal class Fadlib64 {

        /// <summary>
        /// Same entry points and marshaling as Fadlib32, loaded from the 64-bit library.
        /// </summary>
        [DllImport("fadlib2.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
        public static extern int GetPrirozaCryptPreamble([In, Out] char[] Preamble, [In] Int32 ccPreamble);

        [DllImport("fadlib2.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
        public static extern int PrirozaEncrypt([In] string Source, [Out] char[] Destination, [In] Int32 ccDestination);
            
    }
	
}
