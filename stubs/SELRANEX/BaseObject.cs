// Stand-in for the SELRANEX client framework's BaseObject: the datagram of commands that the
// client hands to its application server, and the answer that comes back in it.
using System;
using System.Collections.Generic;

namespace SELRANEX.BaseObject
{
    public enum TCmdType { CMDText, StoreProcedure }

    public enum TDirection { Input, Output }

    public enum TResult { OK, Fail }

    public class Parameter
    {
        public string Name;
        public TDirection Direction;
        public object Value;
    }

    // One command with its parameters; Value holds the command's result DataTable once answered.
    public class ParameterCollection : List<Parameter>
    {
        public TCmdType CommandType;
        public string CommandText;
        public object Value;

        public void Add(string name, TDirection direction, object value = null)
        {
            Add(new Parameter { Name = name, Direction = direction, Value = value });
        }
    }

    public class Datagram
    {
        private readonly List<ParameterCollection> commands = new List<ParameterCollection>();

        public TResult Tag = TResult.OK;
        public List<Exception> Exception = new List<Exception>();

        public ParameterCollection this[int index] { get { return commands[index]; } }

        public int ResultCount { get { return commands.Count; } }

        public void ClearAllCollection()
        {
            commands.Clear();
            Exception.Clear();
            Tag = TResult.OK;
        }

        public void CreateCommand(ParameterCollection command)
        {
            commands.Add(command);
        }
    }
}
