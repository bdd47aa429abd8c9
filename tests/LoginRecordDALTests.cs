/*
 * Exercises LoginRecordDAL on a fresh SQLite file per test, covering table creation, adding,
 * lookup, ordered and filtered listing, and deletion.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Solredex.CC.LoginService;
using Solredex.CC.MainModel;
using Xunit;

namespace Solredex.CC.LoginService.Tests
{
    /// <summary>
    /// LoginRecordDAL 的测试
    /// </summary>
    public class LoginRecordDALTests
    {
        private LoginRecordDAL NewStore(params string[] accounts)
        {
            // A GUID file name in the temp folder keeps each test from sharing data with another.
            LoginRecordDAL dal = new LoginRecordDAL(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
            dal.CreateTable();
            int id = 0;
            foreach (string account in accounts)
            {
                // Add must return 1, 2, 3 and so on for a new table, and the ID filter test below
                // relies on that.
                Assert.Equal(++id, dal.Add(new AccountInfoModel { UserIdentity = account }));
            }
            return dal;
        }

        [Fact]
        public void CreateTableTwiceThrows()
        {
            LoginRecordDAL dal = NewStore();
            Assert.Throws<SQLiteException>(() => dal.CreateTable());
        }

        [Fact]
        public void GetModelReturnsAddedAccountOrEmptyModel()
        {
            LoginRecordDAL dal = NewStore("alice", "bob");
            Assert.Equal("bob", dal.GetModel("bob").UserIdentity);
            // A missing account gives an empty model rather than null.
            Assert.Null(dal.GetModel("carol").UserIdentity);
        }

        [Fact]
        public void GetListArrayListsNewestFirstAndFilters()
        {
            LoginRecordDAL dal = NewStore("a", "b", "c");
            Assert.Equal(new[] { "c", "b", "a" }, dal.GetListArray("").Select(m => m.UserIdentity));
            // IDs 1 and 2 hold "a" and "b", so the filter keeps those two, still newest first.
            Assert.Equal(new[] { "b", "a" }, dal.GetListArray("ID < 3").Select(m => m.UserIdentity));
        }

        [Fact]
        public void DeleteRemovesOnlyThatAccount()
        {
            LoginRecordDAL dal = NewStore("a", "b", "a");
            // Both rows for "a" go, not just the first one.
            dal.Delete("a");
            Assert.Equal(new[] { "b" }, dal.GetListArray("").Select(m => m.UserIdentity));
        }
    }
}
