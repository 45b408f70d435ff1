/*
 * Declares a password store keyed by host and username, with passwords held in char arrays and
 * Close to end its use.
 */
using System.Collections.Generic;
namespace Collector {
	public interface ICredentialStore {
		char[] GetPassword(string host, string username);

		bool AddPassword (string host, string username, char[] password);

		bool RemovePassword (string host, string username);

		void ClearPasswords ();

		IEnumerable<string> GetHosts ();

		IEnumerable<string> GetUsernames (string host);

		void Close ();
	}
}
