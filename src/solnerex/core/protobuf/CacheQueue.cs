/*
 * Keeps an ordered queue of values, plus a map from each value to its list node, so removing or
 * moving any value needs no scan. Enqueue adds at the front and the parameterless Dequeue takes
 * from the back, so Requeue makes a value the newest, and the oldest leaves first.
 */
using System.Collections.Generic;

namespace solnerex.core.protobuf
{
    public class CacheQueue<T>
    {
        private LinkedList<T> _list = new LinkedList<T>();
        private Dictionary<T, LinkedListNode<T>> _nodeMap = new Dictionary<T, LinkedListNode<T>>();

        public CacheQueue()
        {

        }

        public void Enqueue(T value)
        {
            LinkedListNode<T> node = _list.AddFirst(value);
            _nodeMap[value] = node;
        }

        public T Dequeue()
        {
            // Reads Last.Value, so an empty queue throws.
            T last = _list.Last.Value;
            _list.RemoveLast();
            _nodeMap.Remove(last);
            return last;
        }


        public bool Dequeue(T value)
        {
            LinkedListNode<T> node = null;
            if (_nodeMap.TryGetValue(value, out node))
            {
                _list.Remove(node);
                _nodeMap.Remove(value);
                return true;
            }
            return false; 
        }

        public void Requeue(T value)
        {
            Dequeue(value);
            Enqueue(value);
        }

        public bool Contains(T value)
        {
            return _nodeMap.ContainsKey(value);
        }
    }
}
