/*
 * Undoable edits to the shared Document instance, each pairing Execute with UnExecute. Removal is
 * undone by reinserting the item at a recorded index, and creation is undone by removing the item.
 * Name joins the item's name with a suffix for display.
 */
using System.Collections.Generic;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public abstract class Command
    {
        protected string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public abstract void Execute();
        public abstract void UnExecute();
    }

    public class RemoveDataCommand : Command
    {
        Data.DocumentData _data;
        /// <summary>
        /// The position for reinsertion on undo. The caller must pass the index the item held
        /// before removal, since the command never looks it up itself.
        /// </summary>
        readonly int _index;

        public RemoveDataCommand(DocumentData data, int index)
        {
            _data = data;
            _name = data.Name + "の削除" ;
            _index = index;
        }

        public override void Execute()
        {
            Document.Instance.Remove(_data);
        }

        public override void UnExecute()
        {
            Document.Instance.Insert(_index, _data, null);
        }
    }

    public class CreateDataCommand : Command
    {
        Data.DocumentData _data;

        public CreateDataCommand(DocumentData data)
        {
            _data = data;
            _name = data.Name + "の生成" ;
        }

        public override void Execute()
        {
            Document.Instance.Add(_data);
        }

        public override void UnExecute()
        {
            Document.Instance.Remove(_data);
        }
    }
}
