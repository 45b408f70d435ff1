/*
 * Checks the credential store that CredentialStoreFactory makes over a file. Entries written by
 * one store and then closed are read by a second store on the same file, which then removes and
 * clears them. A file whose folder does not exist is refused.
 */
using System;
using System.IO;
using Xunit;

namespace Collector.Tests
{
    public class CredentialStoreTests
    {
        [Fact]
        public void StoreOnAFileIsReadBackAndEdited()
        {
            FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt"));
            try
            {
                ICredentialStore store = CredentialStoreFactory.CreateCredentialStore(file);
                store.AddPassword("esx1", "root", "first".ToCharArray());
                // A second password for the same host and user replaces the first, so the reread
                // store returns "secret".
                store.AddPassword("esx1", "root", "secret".ToCharArray());
                store.AddPassword("esx2", "admin", "pw2".ToCharArray());
                store.Close();

                ICredentialStore reread = CredentialStoreFactory.CreateCredentialStore(file);
                Assert.Equal("secret", new string(reread.GetPassword("esx1", "root")));
                Assert.Equal(new[] { "esx1", "esx2" }, reread.GetHosts());
                Assert.Equal(new[] { "admin" }, reread.GetUsernames("esx2"));
                Assert.Null(reread.GetPassword("esx2", "root"));

                // Removing esx1's only user also drops esx1 from GetHosts.
                Assert.True(reread.RemovePassword("esx1", "root"));
                Assert.Null(reread.GetPassword("esx1", "root"));
                Assert.Equal(new[] { "esx2" }, reread.GetHosts());
                reread.ClearPasswords();
                Assert.Empty(reread.GetHosts());
            }
            finally
            {
                // Runs even when an assertion fails.
                file.Delete();
            }
        }

        [Fact]
        public void FileInAMissingDirectoryIsRefused()
        {
            // The GUID-named folder is never created.
            FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "store.txt"));
            Assert.Throws<DirectoryNotFoundException>(() => CredentialStoreFactory.CreateCredentialStore(file));
        }
    }
}
