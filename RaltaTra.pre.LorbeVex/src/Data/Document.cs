/*
 * Holds one building plan in memory: story count, module, azimuth, a list of plan elements and a
 * separate list of elements registered as invalid. Add keeps the main list grouped by a fixed type
 * priority, and allows only one Outline per story. Add, Insert and Remove can record undo commands
 * into a CommandSet, and they raise DataListChanged. The query methods filter the list by story,
 * type, selection flag and data class. Save and SaveInfo write a line-based Shift_JIS text layout
 * that Load and LoadTatujin read back through ParseData and Add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using RaltaTra.pre.LorbeVex.UI;
using Geometry;

namespace RaltaTra.pre.LorbeVex.Data
{
    public class Document
    {
        /// <summary>
        /// Raised by Init, both Add overloads, Insert, and both non-deprecated Remove overloads
        /// (only when something was removed); Replace, InsertExternalWall, ClearDataOnStory,
        /// DeselectAll and AddInvalidData change state without raising it.
        /// </summary>
        public event EventHandler DataListChanged;

        // ドキュメントデータ
        private int storyCount;
        /// <summary>
        /// Init sets this to 910; Save writes it on the MODULE line and Load reads it back with
        /// float.Parse.
        /// </summary>
        private float module;
        private Azimuth azimuth;
        /// <summary>
        /// Elements added through Add stay grouped in ascending TypePriority order, which
        /// FindInsertIndex relies on; Insert, Replace and InsertExternalWall place elements at
        /// explicit positions without checking that order.
        /// </summary>
        private List<DocumentData> dataList = new List<DocumentData>();
        /// <summary>
        /// Elements kept apart from dataList: GetDataOnStory, DataList and Bounds never see them,
        /// but Save writes them into each story block.
        /// </summary>
        private List<DocumentData> invalidDataList = new List<DocumentData>();
        private List<PillarJoint> pillarJointList = new List<PillarJoint>();

        private string filename;

        /// <summary>
        /// Each constructor call overwrites this, so Instance returns the most recently constructed
        /// Document.
        /// </summary>
        private static Document instance;

        public Document()
        {
            // Init raises DataListChanged here, but no handler can be attached yet inside the
            // constructor.
            Init();
            InitSpecs();

            instance = this;
        }

        public void Init()
        {
            storyCount = 2;
            module = 910;
            azimuth = Azimuth.North;

            // Fresh lists are assigned rather than cleared, so a DataList view taken before Init
            // still wraps the old list.
            dataList = new List<DocumentData>();
            invalidDataList = new List<DocumentData>();

            filename = string.Empty;

            DataListChanged?.Invoke(this, EventArgs.Empty);
        }

        public void InitSpecs()
        {
        }

        public static Document Instance => instance;

        public int StoryCount
        {
            get { return storyCount; }
            set { storyCount = value; }
        }

        public float Module
        {
            get { return module; }
            set { module = value; }
        }

        public Azimuth Azimuth
        {
            get { return azimuth; }
            set { azimuth = value; }
        }

        /// <summary>
        /// Each call builds a new read-only wrapper over the live list, so later changes to
        /// dataList show through it.
        /// </summary>
        public ReadOnlyCollection<DocumentData> DataList => new ReadOnlyCollection<DocumentData>(dataList);

        public string FileName => filename;


        private readonly Dictionary<DocumentData, long> _insertOrder = new Dictionary<DocumentData, long>();
        private long _insertSeq = 0;

        public void Add(DocumentData data)
        {
            // A null element is silently ignored here, unlike in the CommandSet overload.
            if (data == null) return;

            // OUTLINE は常に階ごとに1つだけ
            if (data is Outline)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i] is Outline && dataList[i].Story == data.Story)
                    {
                        // Undo用に位置を添えて作る
                        new RemoveDataCommand(dataList[i], i);
                        // Only the first Outline on the same story is removed; the loop stops
                        // after it, so the new Outline becomes the story's only one as long as
                        // there was at most one before.
                        dataList.RemoveAt(i);
                        break;
                    }
                }
            }

            // 挿入位置を見つける
            int insertAt = FindInsertIndex(data);
            // Example: list [Room, Room, Window] and a new InternalWall (priority 20): the first
            // element above 20 is the Window at index 2, so the wall goes in at 2, after all
            // existing rooms and walls of lower or equal priority.
            dataList.Insert(insertAt, data);

            DataListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// There is no null guard here; a null data reaches TypePriority, where GetType throws
        /// NullReferenceException.
        /// </summary>
        public void Add(DocumentData data, CommandSet cs)
        {
            // Outline置換（Undo位置付き）
            if (data is Outline)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i] is Outline && dataList[i].Story == data.Story)
                    {
                        // The index is captured before RemoveAt so the undo command can put the
                        // replaced Outline back at its old position.
                        var rm = new RemoveDataCommand(dataList[i], i);
                        dataList.RemoveAt(i);
                        // The removal is recorded before the creation is added below, so the
                        // CommandSet holds the two steps in the order they happened.
                        if (cs != null) cs.AddCommands(rm);
                        break;
                    }
                }
            }

            int insertAt = FindInsertIndex(data);
            dataList.Insert(insertAt, data);

            // Undo: 作成を取り消すと位置に関係なく消える
            if (cs != null) cs.AddCommands(new CreateDataCommand(data));

            DataListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 入力データが有効なものでない場合，リストに登録しておく
        /// </summary>
        /// <param name="data"></param>
        public void AddInvalidData(DocumentData data)
        {
            // Invalid elements are appended in arrival order with no type sorting and no
            // DataListChanged event.
            if (data == null) return;
            invalidDataList.Add(data);
        }

        /// <summary>
        /// X のほうが小さいと判断したら負値、大きいと判断したら正値を返す
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareDataByType(DocumentData x, DocumentData y)
        {
            // Same order as TypePriority, but a type not in the array (including any subclass,
            // since GetType is matched exactly) gets index -1 and so sorts before Room. Example:
            // Room (0) against Outline (2) gives -2, so Room comes first.
            Type[] types = { typeof(Room), typeof(InternalWall), typeof(Outline), typeof(Window), typeof(ExternalWall), typeof(Brace), typeof(Pillar), typeof(Furniture), typeof(Camera), typeof(StreetData) };
            int xidx = Array.IndexOf(types, x.GetType());
            int yidx = Array.IndexOf(types, y.GetType());

            return xidx - yidx;
        }
        /// <summary>
        /// Xのほうが小さいと判定された場合に負値、大きいと判定された場合に正値を返す
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareDataByTypeOnSelect(DocumentData x, DocumentData y)
        {
            // Roughly the reverse of the drawing order, with Camera first, except that StreetData
            // sits between InternalWall and Room. Unlisted types again get -1 and sort first.
            Type[] types = {typeof(Camera), typeof(Furniture), typeof(Pillar), typeof(Brace), typeof(ExternalWall),
                typeof(Window), typeof(InternalWall), typeof(StreetData), typeof(Room), typeof(Outline), };
            int xidx = Array.IndexOf(types, x.GetType());
            int yidx = Array.IndexOf(types, y.GetType());


            return xidx - yidx;
        }

        private static int TypePriority(DocumentData d)
        {
            // Matching is by exact runtime type, so a subclass of a listed type falls through to
            // int.MaxValue.
            var t = d.GetType();
            if (t == typeof(Room)) return 10;
            if (t == typeof(InternalWall)) return 20;
            if (t == typeof(Outline)) return 30;
            if (t == typeof(Window)) return 40;
            if (t == typeof(ExternalWall)) return 50;
            if (t == typeof(Brace)) return 60;
            if (t == typeof(Pillar)) return 70;
            if (t == typeof(Furniture)) return 80;
            if (t == typeof(Camera)) return 90;
            // Values step by 10 in the same relative order as CompareDataByType.
            if (t == typeof(StreetData)) return 100;

            // 未知の型は末尾に送る
            return int.MaxValue;
        }

        private int FindInsertIndex(DocumentData data)
        {
            // A linear scan over the whole list on every add, so loading n elements costs on the
            // order of n squared comparisons.
            int prio = TypePriority(data);

            // 先頭から走査して、最初に prio が大きくなる位置を挿入点に
            int insertAt = dataList.Count; // デフォルトは末尾
            for (int i = 0; i < dataList.Count; i++)
            {
                // The strict greater-than places new data after all elements of equal priority, so
                // elements of one type keep their arrival order. On an empty list the loop does
                // not run and insertAt stays 0.
                if (TypePriority(dataList[i]) > prio)
                {
                    insertAt = i;
                    break;
                }
            }

            return insertAt;
        }


        public void Remove(DocumentData data)
        {
            // List.Remove uses Equals and removes only the first match.
            if (dataList.Remove(data))
            {
                DataListChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Replace(ExternalWall data, List<ExternalWall> newData)
        {
            // Matching is by reference, so an equal but distinct object is not replaced; if data
            // is not in the list, nothing changes.
            for (int i = 0; i < dataList.Count; i++)
            {
                if (ReferenceEquals(dataList[i], data))
                {
                    dataList.RemoveAt(i);
                    // The replacements take the old wall's exact index, so they keep its place in
                    // the list; an empty newData just removes the wall.
                    dataList.InsertRange(i, newData);
                    return;
                }
            }
        }

        public void InsertExternalWall(ExternalWall data, List<ExternalWall> newData)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (ReferenceEquals(dataList[i], data))
                {
                    // New walls go directly after the matched one; no undo command is recorded.
                    dataList.InsertRange(i + 1, newData);
                    return;
                }
            }
        }

        public void Remove_deprecated(DocumentData data, CommandSet cs)
        {
            if (dataList.Remove(data))
            {
                if (cs != null)
                {
                    cs.AddCommands(new RemoveDataCommand(data, 0));
                }
                DataListChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Remove(DocumentData data, CommandSet cs)
        {
            // The index is taken before removal so the undo command can reinsert data at the same
            // position. IndexOf and Remove both use Equals, so they refer to the same first
            // occurrence.
            int oldIndex = dataList.IndexOf(data);
            if (oldIndex >= 0 && dataList.Remove(data))
            {
                cs?.AddCommands(new RemoveDataCommand(data, oldIndex));
                DataListChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Insert(int index, DocumentData data, CommandSet cs = null)
        {
            // Out-of-range indexes are clamped instead of throwing. Example: with 3 elements, 7
            // becomes 3 (append) and -2 becomes 0.
            if (index < 0) index = 0;
            if (index > dataList.Count) index = dataList.Count;
            // This bypasses type ordering and Outline uniqueness, so the caller decides where data
            // belongs.
            dataList.Insert(index, data);
            // The command records the clamped index, not the one passed in.
            cs?.AddCommands(new InsertDataCommand(data, index));
            DataListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns -1 when data is not in the main list; invalid elements are never found here.
        /// </summary>
        public int IndexOf(DocumentData data) => dataList.IndexOf(data);

        /// <summary>
        /// 指定された階における選択データを取得する
        /// </summary>
        /// <param name="story">階（すべての階を対象としたい場合は負の値）</param>
        /// <returns></returns>
        public List<DocumentData> GetSelectedDataOnStory(int story) => GetSelectedDataOnStory<DocumentData>(story);

        /// <summary>
        /// 指定された階における指定した型の選択データを取得する
        /// </summary>
        /// <param name="story">階（すべての階を対象としたい場合は負の値）</param>
        /// <returns></returns>
        public List<T> GetSelectedDataOnStory<T>(int story) where T : DocumentData
        {
            var lt = new List<T>();
            // A negative story selects every story. Results come out in dataList order, which is
            // type-priority order for elements added through Add.
            bool all = story < 0;

            foreach (DocumentData data in dataList)
            {
                if (all || data.Story == story)
                {
                    if (data is T && data.Selected)
                    {
                        // The as-cast cannot yield null here because the is-check just passed.
                        lt.Add(data as T);
                    }
                }
            }

            return lt;
        }

        /// <summary>
        /// 指定された階の指定したデータ情報を取得する
        /// </summary>
        /// <param name="story">階（すべての階を対象としたい場合は負の値）</param>
        /// <returns></returns>
        public List<DocumentData> GetDataOnStory(int story) => GetDataOnStory<DocumentData>(story);
        public List<DocumentData> GetInvalidDataOnStory(int story) => GetInvalidDataOnStory<DocumentData>(story);

        /// <summary>
        /// 指定された階の指定したデータ情報を取得する
        /// </summary>
        /// <param name="story">階（すべての階を対象としたい場合は負の値）</param>
        /// <returns></returns>
        public List<T> GetDataOnStory<T>(int story) where T : DocumentData
        {
            var lt = new List<T>();
            bool all = story < 0;

            foreach (DocumentData data in dataList)
            {
                if (all || data.Story == story)
                {
                    if (data is T)
                    {
                        // Elements of T's subclasses are included, since the is-check matches
                        // derived types too.
                        lt.Add(data as T);
                    }
                }
            }

            return lt;
        }

        /// <summary>
        /// Existing state: elements classed Existing, Modified or Removed. Reinforce-only elements are
        /// left out.
        /// </summary>
        public List<T> GetExistingDataOnStory<T>(int story) where T : DocumentData
        {
            var lt = new List<T>();
            bool all = story < 0;

            foreach (DocumentData data in dataList)
            {
                if (all || data.Story == story)
                {
                    if (data is T)
                    {
                        // The data class must match one of the three listed values exactly; any
                        // other value is left out.
                        if (data.DataClass == DocumentData.DataClasses.Existing ||
                            data.DataClass == DocumentData.DataClasses.Modified ||
                            data.DataClass == DocumentData.DataClasses.Removed)
                        {
                            lt.Add(data as T);
                        }
                    }
                }
            }

            return lt;
        }

        /// <summary>
        /// Reinforced state: elements classed Existing or Reinforce. Modified and Removed ones are left
        /// out.
        /// </summary>
        public List<T> GetReinforceDataOnStory<T>(int story) where T : DocumentData
        {
            var lt = new List<T>();
            bool all = story < 0;

            foreach (DocumentData data in dataList)
            {
                if (all || data.Story == story)
                {
                    if (data is T)
                    {
                        if (data.DataClass == DocumentData.DataClasses.Existing ||
                            data.DataClass == DocumentData.DataClasses.Reinforce)
                        {
                            lt.Add(data as T);
                        }
                    }
                }
            }

            return lt;
        }

        public List<T> GetInvalidDataOnStory<T>(int story) where T : DocumentData
        {
            var lt = new List<T>();
            bool all = story < 0;

            // Scans invalidDataList in the order AddInvalidData received the elements.
            foreach (DocumentData data in invalidDataList)
            {
                if (all || data.Story == story)
                {
                    if (data is T)
                    {
                        lt.Add(data as T);
                    }
                }
            }

            return lt;
        }

        public List<DocumentData> GetSelectedDataOnStory(int story, DocumentData.DataClasses cls) => GetSelectedDataOnStory<DocumentData>(story, cls);
        public List<T> GetSelectedDataOnStory<T>(int story, DocumentData.DataClasses cls) where T : DocumentData
        {
            var lt = new List<T>();
            bool all = story < 0;

            foreach (DocumentData data in dataList)
            {
                if (all || data.Story == story)
                {
                    // Requires an exact DataClass match together with the selection flag.
                    if (data is T && data.Selected && data.DataClass == cls)
                    {
                        lt.Add(data as T);
                    }
                }
            }

            return lt;
        }

        public List<DocumentData> GetDataOnStory(int story, DocumentData.DataClasses cls) => GetDataOnStory<DocumentData>(story, cls);

        public List<T> GetDataOnStory<T>(int story, DocumentData.DataClasses cls) where T : DocumentData
        {
            var lt = new List<T>();
            bool all = story < 0;

            foreach (DocumentData data in dataList)
            {
                if (all || data.Story == story)
                {
                    if (data is T && data.DataClass == cls)
                    {
                        lt.Add(data as T);
                    }
                }
            }

            return lt;
        }

        public Outline GetOutlineOnStory(int story)
        {
            // Returns the first Outline in list order. With a negative story this is the first
            // Outline of any story; Insert can leave more than one per story, and then only the
            // first is returned.
            List<Outline> lt = GetDataOnStory<Outline>(story);
            return lt.Count > 0 ? lt[0] : null;
        }

        public bool HasData<T>(int story) where T : DocumentData
        {
            // Builds the full filtered list just to test whether it has any entries.
            List<T> lt = GetDataOnStory<T>(story);
            return lt.Count != 0;
        }

        public int GetDataCount<T>(int story) where T : DocumentData
        {
            List<T> lt = GetDataOnStory<T>(story);
            return lt.Count;
        }

        public DocumentData GetDataAt(int story, PointF2D p)
        {
            List<DocumentData> lt = GetDataOnStory(story);
            // Reversing the freshly built copy leaves dataList untouched. The hit test then runs
            // from the highest priority down, so a Camera or Furniture wins over the Room beneath
            // it.
            lt.Reverse();
            foreach (DocumentData data in lt)
            {
                if (data.At(p))
                {
                    return data;
                }
            }

            return null;
        }

        public void DeselectAll()
        {
            // Only dataList is affected; invalid elements keep their Selected flag, and no event
            // is raised.
            foreach(DocumentData data in dataList)
            {
                data.Selected = false;
            }
        }

        public void DeleteSelections()
        {
            // Selected elements are collected first, because removing from dataList inside the
            // foreach over it would throw InvalidOperationException.
            List<DocumentData> lt = new List<DocumentData>();
            foreach(DocumentData data in dataList)
            {
                if (data.Selected) lt.Add(data);
            }

            foreach (DocumentData data in lt)
            {
                // Each Remove raises DataListChanged separately, so deleting n elements fires n
                // events. No undo command is recorded.
                Remove(data);
            }
        }

        public int GetExternalWallLayer(int story, PointF2D a, PointF2D b)
        {
            // Finds the smallest positive layer number that is not already used by an external
            // wall on this story lying on the same line as a–b and overlapping it.
            PointF2D dir = b - a;
            PointF2D ndir = dir.GetNormalized();

            // ax1 + by1 < ax2 + by2 を満たすように
            // a, b を入れ替え
            float ab1 = a.x * ndir.x + a.y * ndir.y;
            float ab2 = b.x * ndir.x + b.y * ndir.y;

            if (ab1 > ab2)
            {
                float tmp = ab1;
                ab1 = ab2;
                ab2 = tmp;
            }

            List<ExternalWall> alldata = GetDataOnStory<ExternalWall>(story);
            List<ExternalWall> lt = new List<ExternalWall>();
            foreach (ExternalWall data in alldata)
            {
                PointF2D p1 = data.GetPoint(0);
                PointF2D p2 = data.GetPoint(1);

                // 同一直線上にある外壁のみ比較対象とする
                dir = p1 - a;
                PointF2D ndir1 = dir.GetNormalized();
                // The check passes when |dot| is at least 0.999, which means the direction from a
                // to the endpoint lies within about 2.6 degrees of the segment's line, in either
                // direction.
                if(Math.Abs(PointF2D.DotProduct(ndir, ndir1)) < 0.999)
                {
                    continue;
                }
                dir = p2 - a;
                PointF2D ndir2 = dir.GetNormalized();
                if (Math.Abs(PointF2D.DotProduct(ndir, ndir2)) < 0.999)
                {
                    continue;
                }

                // Both endpoints are projected onto the same axis as a and b; they are swapped
                // because a wall's points may run opposite to a–b.
                float cd1 = p1.x * ndir.x + p1.y * ndir.y;
                float cd2 = p2.x * ndir.x + p2.y * ndir.y;
                if(cd1 > cd2)
                {
                    float t = cd1;
                    cd1 = cd2;
                    cd2 = t;
                }

                // ab --- cd という位置関係
                if (ab2 <= cd1) continue;

                // cd --- ab という位置関係
                if (cd2 <= ab1) continue;

                lt.Add(data);
            }

            // Example: overlapping walls on layers {1, 2, 4} give 3; no overlapping walls give 1.
            int nlayer = 1;
            while (true)
            {
                bool exist = false;
                foreach(ExternalWall data in lt)
                {
                    if(data.Layer == nlayer)
                    {
                        exist = true;
                        break;
                    }
                }

                if(exist == false)
                {
                    break;
                }

                nlayer++;
            }

            return nlayer;
        }

        public Rectangle2D Bounds
        {
            get
            {
                // The bounds cover all stories in dataList; invalid elements are not included.
                double left = 0;
                double right = 0;
                double top = 0;
                double bottom = 0;

                if (dataList == null)
                {
                    return null;
                }
                if (dataList.Count == 0)
                {
                    return null;
                }

                if (dataList.Count > 0)
                {
                    // The first element seeds the extremes; the loop below visits it again, which
                    // does not change them.
                    Rectangle2D bnd = dataList[0].Bounds();
                    left = bnd.left();
                    right = bnd.right();
                    top = bnd.top();
                    bottom = bnd.bottom();


                    foreach (DocumentData data in dataList)
                    {
                        Rectangle2D bnd1 = data.Bounds();

                        if (left > bnd1.left()) left = bnd1.left();
                        if (right < bnd1.right()) right = bnd1.right();
                        // Bottom takes the smallest value and top the largest, so top is expected
                        // to be numerically above bottom.
                        if (bottom > bnd1.bottom()) bottom = bnd1.bottom();
                        if (top < bnd1.top()) top = bnd1.top();
                    }
                }

                // The constructor takes bottom, top, left, right in that order.
                return new Rectangle2D(bottom, top, left, right);
            }
        }

        public void ClearDataOnStory(int story)
        {
            // A story at or beyond StoryCount is ignored. A negative story reaches the next check
            // and clears every story.
            if (story >= StoryCount) return;

            if (story < 0)
            {
                dataList.Clear();
                return;
            }

            int n = 0;
            // The index advances only when an element is kept, because RemoveAt shifts the next
            // element into slot n. Invalid data is left untouched and no event is raised.
            while (n < dataList.Count)
            {
                if (dataList[n].Story == story)
                {
                    dataList.RemoveAt(n);
                }
                else
                {
                    n++;
                }
            }
        }

        public void Save(string filename)
        {
            // ファイル出力の際は、shift-jis を設定しているので、ブラウザでは文字化けする
            // shift-jis
            using (StreamWriter writer = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // The header is always three lines in the order STORIES, AZIMUTH, MODULE, which
                // Load reads by position. The azimuth is written by its enum name.
                writer.WriteLine("STORIES,{0}", storyCount);
                writer.WriteLine("AZIMUTH,{0}", azimuth);
                writer.WriteLine("MODULE,{0}", module);
                 // Stories are 0-based in memory but 1-based in the BEGIN/END markers. Elements
                 // whose Story is outside 0..storyCount-1 are not written.
                 for (int story = 0; story < storyCount; story++)
                {
                    writer.WriteLine("{0}F_BEGIN", story + 1);

                    foreach(DocumentData data in GetDataOnStory(story))
                    {
                        // Each record is the element's ToString, which has to produce a line that
                        // the matching Parse in ParseData can read back.
                        writer.WriteLine(data.ToString());
                    }
                    foreach (DocumentData data in GetInvalidDataOnStory(story))
                    {
                        // Invalid elements are written inside the same story block, so on Load
                        // they come back through Add into the main list.
                        writer.WriteLine(data.ToString());
                    }

                    writer.WriteLine("{0}F_END", story + 1);

                }
            }

            // The file name is stored only after the writer finished without throwing.
            this.filename = filename;
        }
        //保存情報を取得
       public string SaveInfo()
        {
            System.Text.StringBuilder sb = new  System.Text.StringBuilder();
            // Unlike Save, the text starts with an empty line, uses explicit CRLF line endings and
            // leaves out invalid data.
            sb.Append("\r\n");
                sb.Append(String.Format("STORIES,{0}\r\n", storyCount));
                sb.Append(String.Format("AZIMUTH,{0}\r\n", azimuth));
            sb.Append(String.Format("MODULE,{0}\r\n", module));
            for (int story = 0; story < storyCount; story++)
            {
                sb.Append(String.Format("{0}F_BEGIN\r\n", story + 1));

                foreach (DocumentData data in GetDataOnStory(story))
                {
                    sb.Append(String.Format(data.ToString() + "\r\n"));
                }
                sb.Append(String.Format("{0}F_END\r\n", story + 1));

            }
            return sb.ToString();
        }

        /// <summary>
        /// One record line of a story block, read by the type its leading tag names. Any unknown
        /// leading tag aborts the whole load.
        /// </summary>
        private static DocumentData ParseData(string line, int story)
        {
            // The tag is the text before the first comma; the whole line, including the tag, goes
            // to the type's Parse together with the 0-based story.
            string tag = line.Split(',')[0];
            switch (tag)
            {
                case "OUTLINE":
                    return Outline.Parse(line, story);
                case "ROOM":
                    return Room.Parse(line, story);
                case "WINDOW":
                    return Window.Parse(line, story);
                case "INTWALL":
                    return InternalWall.Parse(line, story);
                case "WALL":
                    return ExternalWall.Parse(line, story);
                case "BRACE":
                    return Brace.Parse(line, story);
                case "PILLAR":
                    return Pillar.Parse(line, story);
                case "FURNITURE":
                    return Furniture.Parse(line, story);
                case "CAMERA":
                    return Camera.Parse(line, story);
                case "STREET":
                    return StreetData.Parse(line, story);
                default:
                    throw new FormatException("不明なデータタイプ文字列: " + tag);
            }
        }

        public void Load(string filename)
        {
            using (StreamReader reader = new StreamReader(filename, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // Only the field after the first comma is read, so the header tags themselves are
                // not checked, only their positions. Values are parsed with the current culture,
                // as Save formatted them.
                storyCount = int.Parse(reader.ReadLine().Split(',')[1]);
                azimuth = (Azimuth)Enum.Parse(typeof(Azimuth), reader.ReadLine().Split(',')[1]);
                module = float.Parse(reader.ReadLine().Split(',')[1]);

                for (int story = 0; story < storyCount; story++)
                {
                    // Skips the {n}F_BEGIN line without checking its content.
                    reader.ReadLine();
                    string lastLine = string.Format("{0}F_END", story + 1);

                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        // Records are read until the matching {n}F_END line or the end of the
                        // file; a blank line has an empty tag and makes ParseData throw
                        // FormatException.
                        if (line == lastLine) break;

                        DocumentData data = ParseData(line, story);
                        // Add does not clear earlier content, so loading into a non-empty document
                        // merges the data. Records are re-sorted by type priority, and a later
                        // OUTLINE line replaces an earlier one on the same story.
                        Add(data);
                    }
                }
            }

            this.filename = filename;
        }

        /// <summary>
        /// Same layout as Load, but read from an array of lines.
        /// </summary>
        public void LoadTatujin(string[] datas)
        {
            int i = 0;
            storyCount = int.Parse(datas[i++].Split(',')[1]);
            azimuth = (Azimuth)Enum.Parse(typeof(Azimuth), datas[i++].Split(',')[1]);
            module = float.Parse(datas[i++].Split(',')[1]);

            for (int story = 0; story < storyCount; story++)
            {
                // Skips the {n}F_BEGIN entry, like Load.
                i++;
                string lastLine = string.Format("{0}F_END", story + 1);

                // The guard stops while i is the last index, so the array's final element is never
                // read as a record.
                while (datas.Length-1 > i)
                {
                    string line = datas[i++];
                    if (line == lastLine) break;

                    Add(ParseData(line, story));
                }
            }
            // FileName is set to a fixed label instead of a file path.
            filename="達人-CAD";
        }
    }
}
