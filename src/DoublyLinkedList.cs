using System;
using System.Collections.Generic;
using System.Linq;

namespace MyGame
{
    /// <summary>
    /// Circular doubly linked list stored in an indexed list; next and previous are indices into
    /// nodelist, and index 0 holds the sentinel.
    /// </summary>
    class DoublyLinkedList <T> : CopyPrintInterface where T : DLLNode, new()
    {
    /// <summary>
    /// The sentinel is not counted, so an empty list reports 0.
    /// </summary>
    public int nodeCount
        { get { return nodelist.Count - 1; } }
    int root;
    MyList<T> nodelist;

    public DoublyLinkedList ()
	{
        // Create list with sentinel node;
        nodelist = new MyList<T>();
        T  nodezero = new T();
	    nodezero.key = 0;
	    nodezero.next = 0;
	    nodezero.previous = 0;
	    nodelist.Add(nodezero);
	    root = 0;
	}

    public DoublyLinkedList( DoublyLinkedList <T> s_dll)
    {
        // Create list with sentinel node;
        nodelist = new MyList<T>();
        T nodezero = new T();
        nodezero.key = 0;
        nodezero.next = 0;
        nodezero.previous = 0;
        nodelist.Add(nodezero);
        root = 0;

        // Copies in list order from the first real node, so the new list keeps the sequence but
        // the indices are renumbered.
        for (int i = 0; i < s_dll.nodeCount; i++)
        {
            object newnode;
            T n = s_dll.GetNodeFromRoot(i);
            n.Copy(out newnode);
            Insert((T)newnode);
        }
    }

    // Copy-Funktion übernimmt auch Methoden und gecastete Referenzvariablen von abgeleiteten Klassen
    virtual public void Copy(out object s_object)
    {
        s_object = new DoublyLinkedList<T>(this);
    }

    virtual public void Copy(out DoublyLinkedList <T> s_object)
    {
        s_object = new DoublyLinkedList<T>(this);
    }

    public void Insert(T newnode)
    {
        // Hole sentinel-Knoten
        T node = nodelist[root];

        // The sentinel's previous is the current tail, so the new node is appended at the end,
        // just before the sentinel.
        newnode.previous = node.previous;   // new node gets the index of the successor of the sentinel node as previous
        newnode.next = root;                // new node gets sentinel node as next

        // add new node to the list
        nodelist.Add(newnode);

        // insert index of new node as next of previous node of new added node
        nodelist[node.previous].next = nodelist.Count - 1;
        // insert index of new node as previous of root node
        node = nodelist[root];
        // Count - 1 is the index the node was just stored at, because Add appends to the end of
        // nodelist.
        node.previous = nodelist.Count - 1;
    }


    public void Delete(double key)
    {// Normales Löschen eines Objektes mit bekannten key
        int temp;
        // Deleting moves the last stored node into the freed slot, so the indices stay dense from
        // 0 to Count - 1.
        int highest = nodelist.Count - 1;   // remember the last index in the list

        temp = root;
        T node;
        do
        {
            node = nodelist[temp];    // get node at position temp
            temp = node.next;
            node = nodelist[temp];      // get next node of real node (new node)   
            // Only the first node with a matching key is removed; if no node matches, the list is
            // left unchanged. The sentinel (reached only in an empty list) never matches.
            if (temp != root && node.key == key)        // if the real next node has the right key
            {
                // link the twos previous so that they are directly connected with each other
                nodelist[nodelist[temp].previous].next = nodelist[temp].next;
                nodelist[nodelist[temp].next].previous = nodelist[temp].previous;
                // When the removed node is the last slot, nothing needs to move and RemoveLast
                // drops it directly.
                if (temp != highest)    // if the list to be deleted is in the middle or at the start of the list
                {
                    // move the last entry of the list to the to be deleted position 
                    nodelist[temp].next = nodelist[highest].next;
                    nodelist[temp].previous = nodelist[highest].previous;
                    // The neighbours of the moved node are repointed to its new index before its
                    // values are copied over.
                    nodelist[nodelist[highest].previous].next = temp;
                    nodelist[nodelist[highest].next].previous = temp;
                    nodelist[temp].CopyValues(nodelist[highest]);
                }
                // Delete last entry from the list
                nodelist.RemoveLast();

                // after successfull deletion, break while loop
                break;
            }
            else
                // if it wasn't the right node, get next node in list 
                node = nodelist[temp];
        }
        while (node.next != root);	// do while it reaches the point to have done a complete cycle
    }

    public void DeleteFromRoot(int steps)
    {// Normales Löschen eines Objektes
        int temp, highest;
        // Only the sentinel is present, so there is nothing to delete.
        if (nodelist.Count == 1)	// if list is empty -> return
            return;
        temp = GetNodeIndexFromRoot(steps); // get the index of the node to be deleted
        // link the twos previous so that they are directly connected with each other
        nodelist[nodelist[temp].previous].next = nodelist[temp].next;
        nodelist[nodelist[temp].next].previous = nodelist[temp].previous;
        // Read after unlinking; the unlink does not change the count, and the same slot-compaction
        // scheme as in Delete follows.
        highest = nodelist.Count - 1;   // remember the last index in the list
        if (temp != highest)    // if the list to be deleted is in the middle or at the start of the list
        {
            // move the last entry of the list to the to be deleted position 
            nodelist[temp].next = nodelist[highest].next;
            nodelist[temp].previous = nodelist[highest].previous;
            nodelist[nodelist[highest].previous].next = temp;
            nodelist[nodelist[highest].next].previous = temp;
            nodelist[temp].CopyValues(nodelist[highest]);
        }
        // Delete last entry from the list
        nodelist.RemoveLast();
    }


    public void DeleteAll()
	{	// Deletes all nodes but not the sentinel node
        nodelist.Clear();
        // Create new sentinel node
        T nodezero = new T();
	    nodezero.key = 0;
	    nodezero.next = 0;
	    nodezero.previous = 0;
	    nodelist.Add(nodezero);
	    root = 0;
	}

    public double GetNodeKeyFromRoot(int steps)
    {	
        // Get node key of node at doubly linked list position "steps"
            if	(nodelist.Count == 1)
                    return -1;
            T node = GetNodeFromRoot(steps);
            return node.key;
    }

    public T GetNodeFromRoot(int steps)
    {	
        // Get node at doubly linked list position "steps"
            if	(nodelist.Count == 1)
                    return null;   // if only the sentinel node exists, return null
            return nodelist[GetNodeIndexFromRoot(steps)];

    }

    public bool ConstainsKey(double key)
    {
        for (int i = 0; i < nodelist.Count; i++)
            if (nodelist[i].key == key && i != root)
                return true;
        return false;
    }

    public bool CheckCorrectness()
    {	// Die Funktion dient zu Testzwecken
        // Prüft die Korrektheit der Linked-List
        Misc.LogOutput("CheckCorrectness Start\r\n");

        int highest = 0;
        int temp = root;
        do
        {
            if (nodelist[nodelist[temp].next].previous != temp)
            {
                Misc.LogOutput("Fatal Error: Double Linked List: nodelist[nodelist[index].next].previous != index\r\n");
                Misc.Exit();
            }
            if (nodelist[nodelist[temp].previous].next != temp)
            {
                Misc.LogOutput("Fatal Error: Double Linked List: nodelist[nodelist[index].previous].next != index\r\n");
                Misc.Exit();
            }
            temp = nodelist[temp].next;
            // Tracks the largest index reached; if the loop covers every slot this must equal
            // Count - 1, which checks that compaction left no gaps or unreachable slots.
            if (temp > highest)
                highest = temp;
        }
        while (temp != root);
            
        if (highest != nodelist.Count - 1)
        {
            Misc.LogOutput("Fatal Error: Double Linked List: highest != nodelist.Count - 1\r\n");
            Misc.Exit();
        }
        Misc.LogOutput("CheckCorrectness End\r\n");
        return true;
    }

    public void Print()
    {
        Misc.LogOutput(String.Format("number of nodes = {0}\r\n", nodeCount));
        Misc.LogOutput(String.Format("sentinel node = {0}\r\n", root));
        int steps = root;
        do
        {
            Misc.LogOutput(String.Format("node {0}: key = {1},  previous = {2},  next = {3}\r\n", steps, nodelist[steps].key, nodelist[steps].previous, nodelist[steps].next));
            steps = nodelist[steps].next;
        }
        while (steps != root);
    }

    /// <summary>
    /// Step 0 is the first real node; stepping past either end skips the sentinel and wraps around,
    /// e.g. with 3 nodes steps 3 gives the first node again and steps -1 the last.
    /// </summary>
    int GetNodeIndexFromRoot (int steps)
    {	// Get index of node at doubly linked list position "steps"
        	// increase steps is forward direction, decrease steps is backward direction
        	// in case of out of bounds, skip node 0 and adjust steps
        int index;
        if	(nodelist.Count == 1)
            return -1;   // if only the sentinel node exists, return "-1"

        if	(steps >= 0)
            {	
                index = root;
                index = nodelist[index].next;
                for(int i = 0; i < steps; i++)
                    {
                    index = nodelist[index].next;
                    if	(index == root)
                        index = nodelist[index].next;
                    }
            }
        else
            {	index = root;
                index = nodelist[index].next;
                for(int i = 0; i < -steps; i++)
                    {
                    index = nodelist[index].previous;
                    if	(index == root)
                        index = nodelist[index].previous;
                    }
            }
        return index;
    }
    }
}
