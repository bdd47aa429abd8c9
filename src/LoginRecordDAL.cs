/*
 * Keeps account login records in a SQLite table, where each row holds an auto-increment ID, the
 * account as text and the whole AccountInfoModel serialized into a blob. The constructor binds a
 * provider to a database file, and CreateTable must run once on a new file before any other call.
 * Add writes a serialized model and returns its new row ID. GetModel and GetListArray query rows
 * and hand each one to ReaderBind, which turns the Record blob back into a model. Delete removes
 * rows by account text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using Solredex.CC.SQLite;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;

namespace Solredex.CC.LoginService
{
    /// <summary>
    /// 数据访问类:LoginRecordDAL
    /// </summary>
    public class LoginRecordDAL
    {
        #region  SqlLite数据存储访问对象
      private  SQLiteProvider m_SqlProvider;
        #endregion
      public LoginRecordDAL(string path)
      {
          // With FailIfMissing=false, SQLite creates the file at path if it does not exist yet,
          // but the LoginRecord table still has to be made by CreateTable.
          m_SqlProvider = new SQLiteProvider("Data Source="+path+";FailIfMissing=false; ");
      }

      /// <summary>
      /// 创建数据表
      /// </summary>
      public void CreateTable()
      {
          // The statement has no IF NOT EXISTS, so it only succeeds on a database that does not
          // yet have a LoginRecord table.
          m_SqlProvider.ExecuteNonQuery(CreateChatMessagesTable);
      }
      /// <summary>
      ///创建登入记录中间表
      /// </summary>
      public string CreateChatMessagesTable = "CREATE TABLE LoginRecord(" +
               "ID INTEGER PRIMARY KEY AUTOINCREMENT," +
              "Account TEXT," +
               "Record BLOB)";

      #region  BasicMethod
      
      /// <summary>
      /// 增加一条数据
      /// </summary>
      public int Add(Solredex.CC.MainModel.AccountInfoModel model)
      {
            int newID;
            string strSql = " insert into LoginRecord(Account,Record) values (@account,@data) ";
            SQLiteParameter accountParam = new SQLiteParameter("@account", DbType.String);
            // UserIdentity becomes the Account key that GetModel and Delete later match against.
            accountParam.Value = Convert.ToString(model.UserIdentity);
            SQLiteParameter param = new SQLiteParameter("@data", DbType.Binary);
            param.Value = Software.Runtime.Serialization.Binary.Serialize(model);
            // Both statements run in one call, so the scalar is the rowid of this insert, such as
            // 7 for the seventh row.
            object obj = m_SqlProvider.ExecuteScalar(strSql + ";select last_insert_rowid()", new SQLiteParameter[] { accountParam, param });
            if (!int.TryParse(obj.ToString(), out newID))
            {
                return 0;
            }
            return newID;
      }
      /// <summary>
      /// 删除一条数据
      /// </summary>
      public void Delete(string Account)
      {
          string sql="  delete from LoginRecord where Account=@account ";
          SQLiteParameter accountParam = new SQLiteParameter("@account", DbType.String);
          // A null account becomes an empty string, so it removes only rows whose Account is
          // empty, and every row with a matching account is deleted.
          accountParam.Value = Account ?? "";
          m_SqlProvider.ExecuteNonQuery(sql, new SQLiteParameter[] { accountParam });
      }

      /// <summary>
      /// 得到一个对象实体
      /// </summary>
      public Solredex.CC.MainModel.AccountInfoModel GetModel(string Account)
      {
          string sql = "select ID,Account,Record  FROM  LoginRecord where Account=@account ";
          SQLiteParameter accountParam = new SQLiteParameter("@account", DbType.String);
          accountParam.Value = Account;
          // If no row matches, the caller gets this empty model instead of null. If several rows
          // match, only the first one the reader returns is used.
          Solredex.CC.MainModel.AccountInfoModel model = new Solredex.CC.MainModel.AccountInfoModel();
          using (IDataReader dataReader = m_SqlProvider.ExecuteReader(sql, new SQLiteParameter[] { accountParam }))
          {
              if (dataReader.Read())
              {
                  model = ReaderBind(dataReader);
              } 
          }
          return model;  
      }

      /// <summary>
      /// 获得数据列表
      /// </summary>
      public List<Solredex.CC.MainModel.AccountInfoModel> GetListArray(string strWhere)
      {
          string sql = " select ID,Account,Record  FROM  LoginRecord ";
          if (strWhere.Trim() != "")
          {
              sql += " where " + strWhere;
          }
          // Newest rows come first, for example IDs 9, 8, 7.
          sql += " order by ID desc";
          List<Solredex.CC.MainModel.AccountInfoModel> list = new List<Solredex.CC.MainModel.AccountInfoModel>();
          using (IDataReader dataReader = m_SqlProvider.ExecuteReader(sql))
          {
              while (dataReader.Read())
              {
                  list.Add(ReaderBind(dataReader));
              }
          }
          return list;
      }

      public Solredex.CC.MainModel.AccountInfoModel ReaderBind(IDataReader dataReader)
      {
          byte[] record = (byte[])dataReader["Record"];
          // The model is rebuilt only from the blob, so the ID and Account columns are not used
          // here.
          return (Solredex.CC.MainModel.AccountInfoModel)P2PHelper.RetrieveObject(record);
      }
      #endregion  BasicMethod
   }
}
