using System.Collections.Generic;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// One undo step made of the commands one edit produced. Undo reverses them last to first,
    /// Redo runs them again in their order.
    /// </summary>
    public class CommandSet
    {
        private List<Command> _commands = new List<Command>();

        public string Name { get; set; }

        public void AddCommands(params Command[] commands)
        {
            _commands.AddRange(commands);
        }

        public void Undo()
        {
            for (int i = _commands.Count - 1; i >= 0; i--)
            {
                _commands[i].UnExecute();
            }
        }

        public void Redo()
        {
            foreach (Command command in _commands)
            {
                command.Execute();
            }
        }
    }

    /// <summary>
    /// Puts the data in at the given index; undo takes the same instance out again.
    /// </summary>
    public class InsertDataCommand : Command
    {
        DocumentData _data;
        readonly int _index;

        public InsertDataCommand(DocumentData data, int index)
        {
            _data = data;
            _name = data.Name + "の挿入";
            _index = index;
        }

        public override void Execute()
        {
            Document.Instance.Insert(_index, _data, null);
        }

        public override void UnExecute()
        {
            Document.Instance.Remove(_data);
        }
    }
}
