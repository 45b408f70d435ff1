/*
 * Keeps passwords in a two-level dictionary, host first and then user name, and copies each char
 * array on the way in and on the way out, so callers never hold the stored arrays. The file
 * constructor loads tab-separated lines straight away. Nothing is written until Close replaces the
 * file with the current contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Collector
{
  /// <summary>
  /// Passwords by host and user name. Without a file the store lives in memory only; with one it
  /// is read from the file when created and written back by Close, one "host TAB user TAB
  /// password" line per password.
  /// </summary>
  public class CredentialStore : ICredentialStore
  {
    private readonly FileInfo m_file;
    private readonly Dictionary<string, Dictionary<string, char[]>> m_passwords = new Dictionary<string, Dictionary<string, char[]>>();

    public CredentialStore()
    {
    }

    public CredentialStore(FileInfo file)
    {
      m_file = file;
      if (File.Exists(file.FullName))
      {
        foreach (string line in File.ReadAllLines(file.FullName))
        {
          // Lines that do not split into exactly three fields, such as blank lines or lines with
          // extra tabs, are skipped. A later line for the same host and user replaces the earlier
          // one.
          string[] parts = line.Split('\t');
          if (parts.Length == 3)
            AddPassword(parts[0], parts[1], parts[2].ToCharArray());
        }
      }
    }

    public char[] GetPassword(string host, string username)
    {
      Dictionary<string, char[]> users;
      char[] password;
      if (m_passwords.TryGetValue(host, out users) && users.TryGetValue(username, out password))
        return (char[])password.Clone();
      return null;
    }

    public bool AddPassword(string host, string username, char[] password)
    {
      Dictionary<string, char[]> users;
      if (!m_passwords.TryGetValue(host, out users))
      {
        users = new Dictionary<string, char[]>();
        m_passwords.Add(host, users);
      }
      // An existing password for this user is overwritten, and the method returns true either way.
      users[username] = (char[])password.Clone();
      return true;
    }

    public bool RemovePassword(string host, string username)
    {
      Dictionary<string, char[]> users;
      if (!m_passwords.TryGetValue(host, out users) || !users.Remove(username))
        return false;
      // A host with no users left is dropped, so GetHosts lists only hosts that still hold a
      // password.
      if (users.Count == 0)
        m_passwords.Remove(host);
      return true;
    }

    public void ClearPasswords()
    {
      m_passwords.Clear();
    }

    public IEnumerable<string> GetHosts()
    {
      return m_passwords.Keys.ToList();
    }

    public IEnumerable<string> GetUsernames(string host)
    {
      Dictionary<string, char[]> users;
      return m_passwords.TryGetValue(host, out users) ? users.Keys.ToList() : new List<string>();
    }

    public void Close()
    {
      if (m_file != null)
      {
        // An empty store writes an empty file.
        File.WriteAllLines(m_file.FullName,
          m_passwords.SelectMany(host => host.Value.Select(user => host.Key + "\t" + user.Key + "\t" + new string(user.Value))));
      }
    }
  }
}
