/*
 * Holds the single in-memory list of wall records and moves it to and from an XML file. Callers
 * reach it through Instance, add or remove records, then call Save or Load. Each record writes
 * itself into an element named object, tagged with its class's full name, and Load rebuilds the
 * records from those names by reflection. Records are ordered by kind, braces before panels, and a
 * load that fails part way leaves the document empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using RaltaTra.pre.WallCharaTable.IO;

using System.Xml.Linq;

namespace RaltaTra.pre.WallCharaTable.Data
{
    public class Document
    {
        private Document() { }

        /// <summary>
        /// Created eagerly when the class is first used; the private constructor keeps this the
        /// only instance.
        /// </summary>
        private static Document instance = new Document();
        public static Document Instance { get { return instance; } }


        

        //------------------------
        // ドキュメント処理
        //------------------------
        private string filename = string.Empty;
        private string rootname = "Jallelix_Tatujin";
        
        
        /// <summary>
        /// Clears the file name and all records, so HasFileName becomes false and the parameterless
        /// Save throws until a name is set again.
        /// </summary>
        public void Init()
        {
            filename = string.Empty;
            dataList.Clear();
        }
        //------------------------

        public List<T> ChooseData<T>() where T: class
        {
            // Returns a new list of the records that are T or derive from it, in stored order.
            // DataList is built this way, so editing the result never changes the document; use
            // Add and Remove instead.
            List<T> list = new List<T>();
            dataList.ForEach(data =>
            {
                if (data is T)
                {
                    list.Add(data as T);
                }
            });
            return list;
        }
        //データ管理
        private List<DocumentData> dataList = new List<DocumentData>();
        public List<DocumentData> DataList{
            get { return ChooseData<DocumentData>(); }
        }
        public void Add(DocumentData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException();
            }
            // Contains compares with Equals, which the record classes shown don't override. The
            // same object is rejected twice, but two distinct records with equal values are both
            // accepted.
            if (dataList.Contains(data))
            {
                throw new ArgumentException("既に追加されているデータ");
            }
            
            dataList.Add(data);
            
            if(suppressDataSort == false)
            {
                SortDataList();
            }
        }

        public void Remove(DocumentData data)
        {
            if (!dataList.Contains(data)){
                throw new ArgumentException("追加されていないデータ");
            }

            string reason;
            // The base IsRemovable always agrees; a subclass can veto the removal and supply the
            // reason put into the message.
            if (!data.IsRemovable(out reason))
            {
                throw new ArgumentException("削除できないデータ:\n理由："+reason);
            }

            dataList.Remove(data);

            if (suppressDataSort == false)
            {
                SortDataList();
            }
        }
        /// <summary>
        /// 比較方法：TypeText > Order > No
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static int CompareData(DocumentData a, DocumentData b)
        {
            // 大小関係を決める特別なデータタイプ
            System.Type[] sortOrder = new System.Type[]
            {
                typeof(Brace),
                typeof(Panel)
            };

            // 引数のデータがドキュメンデータタイプの何番目かを取得
            int ai = Array.IndexOf(sortOrder, a.GetType());
            int bi = Array.IndexOf(sortOrder, b.GetType());

            
            if (ai < 0 || bi < 0)
            {
                // IndexOfの返り値が-1の時は、未知のデータタイプであることを示すので、
                // 基準になる配列を作成し直してください
                throw new ApplicationException("未知のデータタイプが見つかった");
            }

            // For example, a Brace against a Panel gives 0 - 1 = -1, so braces sort first.
            if (ai != bi)
            {
                return ai - bi;
            }

            // Neither Brace nor Panel shown here implements IComparable, so two records of the
            // same kind compare equal. List.Sort is not stable, so their relative order may
            // change.
            if(a is IComparable)
            {
                return (a as IComparable).CompareTo(b);
            }

            return 0;
        }
        private void SortDataList()
        {
            dataList.Sort(CompareData);
        }

        public string FileName
        {
            get { return filename; }
        }

        public string RootName
        {
            get { return rootname; }
        }

        public bool HasFileName
        {
            get { return filename != null && filename != string.Empty; }
        }

        public void Save()
        {
            if (!HasFileName)
            {
                throw new InvalidOperationException("ファイル名が設定されてない");
            }

            Save(filename);
        }

        public void Save(string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(rootname);
            doc.AppendChild(root);


            // Records are written in current list order; Load later resolves each classname
            // attribute back to a type.
            dataList.ForEach(data => {
                XmlElement c = doc.CreateElement("object");
                c.SetAttribute("classname", data.GetType().FullName);
                root.AppendChild(c);
                data.Save(new ObjectSerializer(c));
            });

            using (XmlTextWriter xtw = new XmlTextWriter(filename, Encoding.UTF8))
            {
                xtw.Formatting = Formatting.Indented;
                xtw.Indentation = 4;
                doc.Save(xtw);
            }

            // The name is stored only after the write succeeds, so a failed write keeps the
            // earlier name.
            this.filename = filename;
        }

        public void Load(string filename)
        {
            Init();//初期化して
            suppressDataSort = true;//一時的にソート禁止

            try
            {
                XmlDocument doc = new XmlDocument();
                using (XmlReader xr = XmlReader.Create(filename))
                {
                    doc.Load(xr);
                }

                foreach (XmlNode n in doc.DocumentElement)
                {
                    if (n.NodeType == XmlNodeType.Element)
                    {
                        XmlElement c = n as XmlElement;
                        // Type.GetType with a full name alone finds types in this assembly or the
                        // core library. An unknown name yields null, and this line throws, which
                        // the catch turns into a reset. The type needs a public parameterless
                        // constructor.
                        object o = System.Type.GetType(c.GetAttribute("classname")).GetConstructor(new System.Type[] { }).Invoke(null);
                        if (o is DocumentData)
                        {
                            DocumentData data = o as DocumentData;
                            data.Load(new ObjectDeserializer(c));
                            Add(data);
                        }
                    }
                }

                SortDataList();//最後にソート
                this.filename = filename;
            }
            catch (Exception)
            {
                // Drops any records added before the failure and clears the file name, then
                // rethrows the original exception.
                Init();//何かエラーがあればリセット
                throw;
            }
            finally
            {
                suppressDataSort = true;
            }
        }

        private bool suppressDataSort = true;






    }
}
