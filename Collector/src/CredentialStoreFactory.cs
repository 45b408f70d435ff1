/*
 * Builds credential stores: with no file, a default store, and with a file, a store bound to it,
 * only if that file's folder already exists.
 */
using System.IO;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;

namespace Collector
{
  //***** CLASSES *****

  public class CredentialStoreFactory
  {
    public static ICredentialStore CreateCredentialStore()
    {
      return new CredentialStore();
    }

    public static ICredentialStore CreateCredentialStore(FileInfo file)
    {
      if (file == null)
        return CreateCredentialStore();

      if (file.Directory.Exists)
        return new CredentialStore(file);

      // A missing folder is raised as an error naming its full path.
      throw new DirectoryNotFoundException(file.Directory.FullName);
    }
  }
}
