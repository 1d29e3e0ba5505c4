/*
 * Key-value store in a SQLite file next to the assembly, created on first use from an embedded
 * resource. Ungrouped values live in m_dics and grouped ones in m_dics_c. SetValue writes into an
 * in-memory cache and, if no save is running, starts a background task that writes changed entries
 * one by one, 100 ms apart. GetValue prefers the cache. Typed overloads store JSON, and an empty
 * value deletes the row. Locking CacheList serialises every use of the single connection.
 */
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 个人化键值存储
    /// </summary>
    public static class Storge
    {


        /// <summary>
        /// One connection, opened in the static constructor and kept for the process's lifetime.
        /// </summary>
        private static readonly SQLiteConnection connection = null;
        static Storge()
        {
            // The database lives in storge.dll. An existing file is never replaced, so stored
            // values survive restarts; only a missing file is recreated from the
            // "<namespace>.storge.db" resource.
            var path = Path.GetDirectoryName(Assembly.GetAssembly(typeof(Storge)).Location) + "\\storge.dll";
            if (!File.Exists(path))
            {
                var ass = typeof(Storge).Assembly;
                var stream = new BufferedStream(ass.GetManifestResourceStream(typeof(Storge).Namespace + ".storge.db"));
                using (var fs = new FileStream(path, FileMode.Create))
                {
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    fs.Write(bytes, 0, bytes.Length);
                }
            }
            var connStr = string.Format("Data Source={0};Initial Catalog=sqlite;Integrated Security=True;Max Pool Size=100;", path);
           
            connection = new SQLiteConnection(connStr).OpenAndReturn();
            
        }

        /// <summary>
        /// Write-through cache: GetValue reads it before the database, and entries are never
        /// removed. Locking it also guards the connection, which the background save shares.
        /// </summary>
        private static readonly List<GroupKeyObj> CacheList = new List<GroupKeyObj>();
        /// <summary>
        /// False from the moment SaveTask starts until its loop finds no changed entry. SetValue
        /// reads it under the lock, so at most one save loop runs at a time.
        /// </summary>
        public static bool IsSaved { get; set; } = true;

        public static void SetValue(string key,string value,string groupid="")
        {
            lock (CacheList)
            {
                // An entry matches on group and key together; the empty group ID is the ungrouped
                // set that maps to m_dics.
                var exist = CacheList.FirstOrDefault(x => x.groupId == groupid && x.key == key);
                if (exist != null)
                {
                    exist.value = value;
                    exist.isChanged = true;
                }
                else
                {
                   
                    // New entries start as changed so the save loop writes them.
                    CacheList.Add(new GroupKeyObj { groupId = groupid, key=key,value = value, isChanged = true });
                }
                // With a save already running, nothing starts here; the running loop finds this
                // change on its next scan.
                if (IsSaved)
                {
                    SaveTask();
                }
            }
        }

        private static void SaveTask()
        {
            IsSaved = false;
            Task.Factory.StartNew(() =>
            {
                // Each scan and the IsSaved it gives happen under one lock, so a SetValue after a
                // scan that finds nothing sees IsSaved true and starts a new save.
                GroupKeyObj obj;
                lock (CacheList)
                {
                    obj = CacheList.FirstOrDefault(x => x.isChanged);
                    if (obj == null)
                        IsSaved = true;
                }
                while (obj != null)
                {
                    // Cleared before writing, so a SetValue after the write marks the entry again
                    // and it is written once more.
                    lock (CacheList)
                    {
                        obj.isChanged = false;
                        // The write runs under the lock, so GetValue and SetValue wait for it to
                        // finish.
                        SetValueInternal(obj.key, obj.value, obj.groupId);
                    }
                    // The sleep is outside the lock, so callers can get in between writes.
                    System.Threading.Thread.Sleep(100);
                    lock (CacheList)
                    {
                        obj = CacheList.FirstOrDefault(x => x.isChanged);
                        if (obj == null)
                            IsSaved = true;
                    }
                }
            });
        }


        private static void SetValueInternal(string key, string value, string groupid)
        {
            // Upsert by update then insert: the first write of a key updates 0 rows and so inserts
            // one, and later writes update it.
            int rowNum = 0;
            if (!string.IsNullOrEmpty(groupid))
            {
                // An empty value deletes the row; the cache still holds the empty string.
                if (string.IsNullOrEmpty(value))
                    connection.Execute("delete from [m_dics_c] where groupid=@groupid and key=@key", new { groupid=groupid, key=key });
                else
                {
                    // modifydate is written only in the grouped table, and GetValues orders by it.
                    rowNum = connection.Execute("update [m_dics_c] set [value]=@value,[modifydate]=@now where groupid=@groupid and key=@key", new { groupid=groupid, key=key, value=value, now= DateTime.Now});
                    if (rowNum == 0)
                        connection.Execute("insert into [m_dics_c] (groupid,key,value,modifydate) values (@groupid,@key,@value,@now)", new { groupid=groupid,key=key,value=value,now=DateTime.Now});
                }
            }
            else
            {
                if (string.IsNullOrEmpty(value))
                    connection.Execute("delete from [m_dics] where key=@key", new { groupid = groupid, key = key });
                else
                {
                    rowNum = connection.Execute("update [m_dics] set [value]=@value where [key]=@key", new { key, value });
                    if (rowNum == 0)
                        connection.Execute("insert into [m_dics] (key,value) values (@key,@value)", new { key,value });
                }
            }
        }

        public static void SetValue<T>(string key, T value, string groupid = "")
        {
            // Null is stored as the empty string, so the row is deleted and GetValue<T> later
            // returns default(T).
            if (value == null)
            {
                SetValue(key, "", groupid);
                return;
            }
            SetValue(key, JsonConvert.SerializeObject(value), groupid);
        }

        /// <summary>
        /// A database hit is not copied into the cache, so an unchanged key is read from the
        /// database on every call. A missing row gives null.
        /// </summary>
        public static string GetValue(string key, string groupid="")
        {
            lock (CacheList)
            {
                var exist = CacheList.FirstOrDefault(x => x.groupId == groupid && x.key == key);
                if (exist != null)
                    return exist.value;
                if (string.IsNullOrEmpty(groupid))
                {
                    return connection.ExecuteScalar<string>("select [value] from [m_dics] where [key]=@key limit 1", new {key=key});
                }
                else
                {
                    return connection.ExecuteScalar<string>("select [value] from [m_dics_c] where [groupid]=@groupid and [key]=@key limit 1", new {key=key, groupid = groupid });
                }
            }
        }
        
        public static T GetValue<T>(string key, string groupid = "")
        {
            var value = GetValue(key, groupid);
            if (string.IsNullOrEmpty(value))
                return default(T);
            // A stored value that isn't valid JSON for T makes JsonConvert throw here.
            return JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// Reads the grouped table only, newest first, so values still waiting in the cache don't
        /// show. Page 1 with count 20 gives "limit 0,20", and page 3 gives "limit 40,20".
        /// </summary>
        public static IEnumerable<KeyValueObj> GetValues(string groupid, int page=1,int count=20)
        {
            lock (CacheList)
            {
                return connection.Query<KeyValueObj>(string.Format("select [id],[key],[value] from [m_dics_c] where [groupid]=@groupid order by modifydate desc limit {0},{1}",(page-1)*count,count), new { groupid=groupid },buffered:true);
            }
        }
        

        /// <summary>
        /// Deletes by row id from the grouped table only. The cache is left alone, so a cached
        /// entry for that key still comes back from GetValue.
        /// </summary>
        public static void Remove(int id)
        {
            lock (CacheList)
                connection.Execute("delete from [m_dics_c] where [id]=@id", new { id=id});
        }
    }

    

    /// <summary>
    /// Filled by Dapper from the id, key and value columns of m_dics_c.
    /// </summary>
    public class KeyValueObj
    {
        public int ID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        
    }

    /// <summary>
    /// Cache entry; isChanged marks a value not yet written to the database.
    /// </summary>
    class GroupKeyObj
    {
        public string groupId { get; set; }
        public string key { get; set; }
        public string value { get; set; }
        public bool isChanged { get; set; }
    }
}
