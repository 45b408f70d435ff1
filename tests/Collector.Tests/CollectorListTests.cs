/*
 * Checks that the collector's contact, computer and ESXi lists survive a save through their table
 * adapters and a reload by a fresh adapter, so each assertion reads what reached the database
 * rather than what the in-memory table holds. The computer and ESXi rows are added through
 * DataView.AddNew and EndEdit, then saved with Update. DataDirectory has to point at the test's
 * database folder before any adapter connects.
 */
using System;
using System.Data;
using Collector.CollectorDataSetTableAdapters;
using Xunit;

namespace Collector.Tests
{
    /// <summary>The wizard's lists in Collector.sdf, saved as the pages save them.</summary>
    public class CollectorListTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own TestDatabase,
        /// released again in Dispose.
        /// </summary>
        readonly TestDatabase database = new TestDatabase("Collector.sdf", "Collector.sql");

        public CollectorListTests()
        {
            // SqlCeConnection.ToSqlite expands |DataDirectory| from this data when a connection is
            // built, so it must be set before any adapter is created.
            AppDomain.CurrentDomain.SetData("DataDirectory", database.Directory);
        }

        public void Dispose()
        {
            database.Dispose();
        }

        [Fact]
        public void ContactRowOneIsInsertedThenUpdatedInPlace()
        {
            using (CT00_ContactTableAdapter adapter = new CT00_ContactTableAdapter())
            {
                CollectorDataSet.CT00_ContactDataTable table = adapter.GetData();
                // The table starts without row 1, so the first Update has to insert it.
                Assert.Null(table.FindByRowID(1));
                CollectorDataSet.CT00_ContactRow row = table.AddCT00_ContactRow(1, "Ann", "ann@example.com", "Acme", "", "", "", "", "Bob", "", "", "", "", "", "555");
                adapter.Update(row);

                row.CompanyName = "Acme Ltd";
                // The first Update leaves the row Unchanged, so this edit marks it Modified and
                // the second Update must change the stored row rather than add another one;
                // Assert.Single checks that.
                adapter.Update(row);
                adapter.Connection.Close();
            }

            using (CT00_ContactTableAdapter adapter = new CT00_ContactTableAdapter())
            {
                CollectorDataSet.CT00_ContactDataTable table = adapter.GetData();
                CollectorDataSet.CT00_ContactRow row = table.FindByRowID(1);
                Assert.Single(table.Rows);
                Assert.Equal("Ann", row.CustomerContactName);
                Assert.Equal("Acme Ltd", row.CompanyName);
                Assert.Equal("Bob", row.IBMContactName);
                Assert.Equal("555", row.BizPartnerTelephone);
            }
        }

        [Fact]
        public void ComputerListKeepsTheRowsLeftAfterAddAndDelete()
        {
            CT01_ComputerTableAdapter adapter = new CT01_ComputerTableAdapter();
            CollectorDataSet.CT01_ComputerDataTable table = adapter.GetData();
            using (DataView view = new DataView(table))
            {
                foreach (string name in new[] { @"\\PC01", @"\\PC02", @"\\PC03" })
                {
                    DataRowView added = view.AddNew();
                    CollectorDataSet.CT01_ComputerRow row = (CollectorDataSet.CT01_ComputerRow)added.Row;
                    row.ComputerName = name;
                    row.Status = "Ready";
                    row.Selected = "True";
                    added.EndEdit();
                }
            }
            adapter.Update(table);

            // Deleting index 1 first keeps index 0 on PC01. The deleted row stays in Rows until
            // the Update accepts it, and the reload must then hold PC01 and PC03 in that order.
            table.Rows[1].Delete();
            ((CollectorDataSet.CT01_ComputerRow)table.Rows[0]).Selected = "False";
            adapter.Update(table);

            CollectorDataSet.CT01_ComputerDataTable reloaded = new CT01_ComputerTableAdapter().GetData();
            Assert.Equal(2, reloaded.Rows.Count);
            CollectorDataSet.CT01_ComputerRow first = (CollectorDataSet.CT01_ComputerRow)reloaded.Rows[0];
            Assert.Equal(@"\\PC01", first.ComputerName);
            Assert.Equal("False", first.Selected);
            Assert.Equal(@"\\PC03", ((CollectorDataSet.CT01_ComputerRow)reloaded.Rows[1]).ComputerName);
        }

        [Fact]
        public void EsxiListRefusesARepeatedHostAndSavesARenamedOne()
        {
            CT03_ESXITableAdapter adapter = new CT03_ESXITableAdapter();
            CollectorDataSet.CT03_ESXIDataTable table = adapter.GetData();
            AddHost(table, "esx1");
            AddHost(table, "esx,2");
            // The repeated name breaks the table's key at EndEdit, and the refused row is never
            // added, so the table still holds two rows.
            Assert.Throws<ConstraintException>(() => AddHost(table, "esx1"));
            adapter.Update(table);

            table.Rows[0].Delete();
            // The deleted esx1 no longer counts for the key, so it can be added again.
            // DbDataAdapter.Update takes rows in table order, so the DELETE at index 0 runs before
            // this row's INSERT.
            AddHost(table, "esx1");
            ((CollectorDataSet.CT03_ESXIRow)table.Rows[1]).ESXIHostName = "esx 2";
            // Rows[1] is 'esx,2' because the deleted row still holds index 0. The rename changes
            // that row's key, so it saves only if the UPDATE finds the stored row by its old name.
            adapter.Update(table);

            CollectorDataSet.CT03_ESXIDataTable reloaded = new CT03_ESXITableAdapter().GetData();
            Assert.Equal(2, reloaded.Rows.Count);
            Assert.NotNull(reloaded.Rows.Find("esx1"));
            Assert.NotNull(reloaded.Rows.Find("esx 2"));
        }

        // As ESXISelectionPage.AddHostToList adds a host.
        static void AddHost(CollectorDataSet.CT03_ESXIDataTable table, string name)
        {
            DataRowView added = new DataView(table).AddNew();
            CollectorDataSet.CT03_ESXIRow row = (CollectorDataSet.CT03_ESXIRow)added.Row;
            row.ESXIHostName = name;
            row.username = "root";
            row.password = "pw";
            row.vendor = "NotEntered";
            row.model = "NotEntered";
            row.status = "Ready";
            row.selected = "True";
            added.EndEdit();
        }
    }
}
