/*
 * Keeps entries of type T ordered by their double key in a red-black tree whose nodes live in one
 * list and link to each other by list index, with -1 for no link; the color flag true marks red
 * and false black. Inserts append the object returned by the entry's Copy and then recolor and
 * rotate upward from it. Deletes splice out one entry, recolor and rotate, then move the last list
 * entry into the freed slot so slots run from 0 to NodeCount - 1 without gaps. Lookups, neighbour
 * queries and in-order walks descend from root along these links, and CheckRedBlackTreeCorrectness
 * and Print read the same links. Every method shares the list and the root index, so root must
 * name the top entry, or be -1 while the list is empty.
 */
namespace MyGame
{
    class RedBlackTree<T> : CopyPrintInterface where T : RBTNode
    {
        //////////////////////////////////
        //
        // Encapsulation of member properties
        //
        //////////////////////////////////

        MyList<T> node;       //Store entries in this list.

        /// <summary>
        /// Slot in node of the root entry, or -1 while the tree is empty; every link field uses the
        /// same slot numbers.
        /// </summary>
        int rootindex;

        /// <summary>
        /// Rotations, Insert and the delete code reassign this whenever another entry moves to the
        /// top.
        /// </summary>
        int root
        {
            get { return rootindex; }
            set { rootindex = value; }
        }

        /// <summary>
        /// Equals the number of entries in the tree, because deletes leave no unused slots in the
        /// list.
        /// </summary>
        public int NodeCount { get { return node.Count; } }


        //////////////////////////////////
        //
        // Constructors
        //
        //////////////////////////////////

        public RedBlackTree()
        {
            root = -1; //Indicates tree is empty.
            node = new MyList<T>();
        }

        /// <summary>
        /// Builds a tree with the same keys by inserting each entry of s_rbtree again, in the order
        /// of its list slots. Source links and colors are not kept: Insert sets new links and
        /// RedBlackInsert recolors. The shape can therefore differ from the source, while the
        /// in-order sequence of keys is the same.
        /// </summary>
        public RedBlackTree(RedBlackTree<T> s_rbtree)
        {
            int i;
            T tree_node;

            root = -1; //Indicates tree is empty.
            node = new MyList<T>();

            for (i = 0; i < s_rbtree.NodeCount; i++)
            {
                // Every source slot from 0 to NodeCount - 1 holds an entry, since deletes keep the
                // list packed, so GetNode yields a non-null entry here.
                s_rbtree.GetNode(i, out tree_node);

                RedBlackInsert(tree_node);
            }
        }

        //////////////////////////////////
        //
        // function Copy
        //    copying the class object to the parameter object.
        //
        //////////////////////////////////

        public virtual void Copy(out object s_object)
        {
            // Both overloads go through the copy constructor, so the result is rebuilt by
            // insertion and has its own list.
            s_object = new RedBlackTree<T>(this);
        }
        public virtual void Copy(out RedBlackTree<T> s_object)
        {
            s_object = new RedBlackTree<T>(this);
        }

        //////////////////////////////////
        //
        // function RedBlackInsert
        //    inserts the new entry in the tree and rebalances it.
        //
        //////////////////////////////////
        public bool RedBlackInsert(T newentry)
        {
            // Insert never returns false, so this early exit is not taken.
            if (!Insert(newentry))
                return false;

            int x, y;

            // Insert appends the new entry last, so its slot is Count - 1; x then moves up the
            // tree as the repair climbs.
            x = node.Count - 1;

            // A red entry adds no black to any path. The only rule that can break is a red entry
            // under a red parent, which the loop repairs.
            node[x].color = true; //Red

            // The loop needs a red parent that is not the root, so a grandparent exists for the
            // cases below. Each insert ends by blackening the root, so a red parent is never the
            // root, and the parent-is-root test stops the climb.
            while (x != root && node[x].parrent != root && node[node[x].parrent].color == true)
            {
                //Rebalance the tree if necessary
                if (node[x].parrent == node[node[node[x].parrent].parrent].leftchild)
                {
                    // y is the uncle, the grandparent's other child; -1 means it is missing and
                    // counts as black.
                    y = node[node[node[x].parrent].parrent].rightchild;

                    if (y != -1 && node[y].color == true)
                    { // Simple case 1
                        node[node[x].parrent].color = false;
                        node[y].color = false;
                        node[node[node[x].parrent].parrent].color = true;
                        // Turning parent and uncle black and the grandparent red keeps every
                        // path's black count. The grandparent may now clash with its own red
                        // parent, so the check moves two levels up.
                        x = node[node[x].parrent].parrent;
                    }
                    else
                    {  // Simple Case 2  and Simple Case 3

                        // When x is an inner child, rotating at its parent lines the pair up on
                        // the outer side, with x now naming the former parent. The rotation at the
                        // grandparent below then leaves a valid tree.
                        if (x == node[node[x].parrent].rightchild)
                        {
                            x = node[x].parrent;
                            LeftRotate(x);
                        }
                        // The parent turns black and takes the grandparent's place after the
                        // rotation; x's parent is then black, which ends the loop.
                        node[node[x].parrent].color = false;
                        node[node[node[x].parrent].parrent].color = true;
                        RightRotate(node[node[x].parrent].parrent);
                    }
                }
                else
                {
                    // Mirror of the branch above with left and right swapped. Example: inserting
                    // 10, 20, 30 in that order puts 30 as a red right child of red 20 under black
                    // root 10. The uncle is -1 and 30 is an outer child, so 20 turns black and 10
                    // red. LeftRotate(10) then leaves 20 as the black root with red children 10
                    // and 30.
                    y = node[node[node[x].parrent].parrent].leftchild;

                    if (y != -1 && node[y].color == true)
                    { // Simple case 1
                        node[node[x].parrent].color = false;
                        node[y].color = false;
                        node[node[node[x].parrent].parrent].color = true;
                        x = node[node[x].parrent].parrent;
                    }
                    else
                    {  // Simple Case 2  and Simple Case 3

                        if (x == node[node[x].parrent].leftchild)
                        {
                            x = node[x].parrent;
                            RightRotate(x);
                        }
                        node[node[x].parrent].color = false;
                        node[node[node[x].parrent].parrent].color = true;
                        LeftRotate(node[node[x].parrent].parrent);
                    }
                }
            }
            // Case 1 can leave the root red when the climb reaches it; blackening the root adds
            // one black to every path alike.
            node[root].color = false;   // Must be black
            return true;
        }

        //////////////////////////////////
        //
        // function RedBlackDelete
        //	Delete the entry with the given value
        //
        //////////////////////////////////
        public void RedBlackDelete(double value)
        {
            // -1 comes back both for an empty tree and for an absent key. With repeated keys, only
            // the first entry met on the search path is removed.
            int deletenodeindex = GetNodeWithValue(root, value);

            // Only a broken link structure could yield an index past the list; such an index is
            // logged and handed to Misc.Exit.
            if (deletenodeindex >= node.Count)
            {
                Misc.LogOutput("Fatal Error: RedBlackTreeTemplate::RedBlackDelete() index >= node.Count\r\n");
                Misc.Exit();
            }

            // A missing key leaves the tree unchanged, with no report.
            if (deletenodeindex >= 0)
                RedBlackDelete(deletenodeindex);
        }

        //////////////////////////////////
        //
        // function RedBlackDeleteAllNodes
        //	Delete all nodes
        //
        //////////////////////////////////
        public void RedBlackDeleteAllNodes()
        {
            // Resetting root matters because Insert treats an empty list whose root is not -1 as
            // fatal.
            root = -1;

            node.Clear();
        }


        //////////////////////////////////
        //
        // function AdjustNode
        //    Change some data in the rbt-node
        //
        //////////////////////////////////
        public bool AdjustNode(double value, T newinfo)
        {
            // Searches by the old key value; when it is absent, nothing changes and false is
            // returned.
            int index = GetNodeWithValue(root, value);

            if (index >= 0 && index < node.Count)
            {
                // Color and links are saved and put back after the slot is replaced, so the tree's
                // structure is not taken from newinfo's fields.
                bool tempcolor = node[index].color;
                int templeftchild = node[index].leftchild;
                int temprightchild = node[index].rightchild;
                int tempparrent = node[index].parrent;

                object newinfoobject;

                newinfo.Copy(out newinfoobject);

                // The entry keeps the position that value gave it. Tree order holds only if
                // newinfo's key sorts the same way against that entry's neighbours.
                node[index] = (T)newinfoobject;

                node[index].color = tempcolor;
                node[index].leftchild = templeftchild;
                node[index].rightchild = temprightchild;
                node[index].parrent = tempparrent;

                return true;
            }
            else
                return false;
        }

        //////////////////////////////////
        //
        // function GetNode
        //    Get data from the rbt-node
        //
        //////////////////////////////////
        public void GetNode(int nodeindex, out T entry)
        {
            // nodeindex is a list slot, not an in-order rank. Slots follow insertion order and
            // change when a delete moves the last entry into a freed slot; out-of-range slots give
            // null.
            if (nodeindex >= 0 && nodeindex < node.Count)
            {
                object entryobject;

                // The caller receives the object from the stored entry's Copy. The GetNth, GetNext
                // and GetPrevious methods, by contrast, return the stored entry itself.
                node[nodeindex].Copy(out entryobject);

                entry = (T)entryobject;
            }
            else
                entry = null;
        }


        //////////////////////////////////
        //
        // function IsValueInTree
        //    Checks if a value is in the tree
        //
        //////////////////////////////////
        public bool IsValueInTree(double value)
        {
            // Matching is by exact double equality on key, so a NaN value never matches.
            if (GetNodeWithValue(root, value) >= 0)
            {
                return true;
            }
            else
                return false;
        }


        //////////////////////////////////
        //
        // function IsValueInTreeAndGetItsNode
        //    Checks if a value is in the tree
        //
        //////////////////////////////////
        public bool IsValueInTreeAndGetItsNode(double value, out T entry)
        {
            int index;

            // entry stays null when the key is absent or the tree is empty.
            entry = null;

            // Same search as IsValueInTree; with repeated keys, the entry returned is the first
            // match on the search path.
            index = GetNodeWithValue(root, value);

            if (index >= 0 && index < node.Count)
            {
                object entryobject;

                node[index].Copy(out entryobject);

                entry = (T)entryobject;

                return true;
            }
            else
                return false;
        }


        //////////////////////////////////
        //
        // function GetClosestValues
        //    Gets the two closes values around 'value'. 
        //
        //////////////////////////////////
        public void GetClosestValues(double value, out double lower, out double higher)
        {
            // Either index can be -1 (empty tree, value outside the key range, or value equal to
            // the min or max key); that bound is then reported as -1.
            int lowerindex, higherindex;

            // Example: with root 20 and children 10 and 30, value 25 descends 20, then 30, then
            // off the tree, so higher is 30 and lower is its predecessor 20. Value 20 matches
            // exactly and yields its neighbours 10 and 30, not 20 itself.
            GetNodesWithClosestValues(root, value, out lowerindex, out higherindex);

            if (lowerindex != -1)
                lower = node[lowerindex].key;
            else lower = lowerindex;

            if (higherindex != -1)
                higher = node[higherindex].key;
            else higher = higherindex;
        }


        //////////////////////////////////
        //
        // function GetNthNodeMinToMax
        //    Get the n:th node counted from the min, here 0 is the nod with the min value, 1 is second,...
        //
        //////////////////////////////////
        public T GetNthNodeMinToMax(int n)
        {
            int i;
            int nodeindex;

            // Starts at the smallest key; an empty tree gives -1 and so null.
            nodeindex = TreeMinimum(root);

            // Each step follows TreeSuccessor, so the cost grows with n. Stepping past the largest
            // key makes the index -1 and ends the loop early, and a negative n takes no steps.
            // Example: with keys 10, 20, 30, n = 1 gives 20 and n = 3 gives null.
            for (i = 0; i < n && nodeindex != -1; i++)
                nodeindex = TreeSuccessor(nodeindex);

            // Returns the stored entry itself, so changing its key or link fields changes the tree
            // directly.
            if (nodeindex != -1)
                return node[nodeindex];

            return null;
        }

        //////////////////////////////////
        //
        // function GetNthNodeMaxToMin
        //    Get the n:th node counted from the max, here 0 is the nod with the max value, 1 is second,...
        //
        //////////////////////////////////
        public T GetNthNodeMaxToMin(int n)
        {
            int i;
            int nodeindex;

            // Mirror of GetNthNodeMinToMax, walking down from the largest key with
            // TreePredecessor; n = 0 gives the largest entry.
            nodeindex = TreeMaximum(root);

            for (i = 0; i < n && nodeindex != -1; i++)
                nodeindex = TreePredecessor(nodeindex);

            if (nodeindex != -1)
                return node[nodeindex];

            return null;
        }

        //////////////////////////////////
        //
        // function GetNextNode
        //    Get the next node from the current
        //
        //////////////////////////////////
        public T GetNextNode(T currentnode)
        {
            int par, next;

            // currentnode is a node stored in this tree or a copy from GetNode: the walk reads its
            // links, which still point to the same indexes, and IsNodeAt also knows a copy.
            if (currentnode.rightchild != -1)
            {
                // With a right subtree, the next key is that subtree's leftmost entry.
                next = TreeMinimum(currentnode.rightchild);

                if (next != -1)
                    return node[next];
                else
                    return null;
            }
            else
            {
                // Without a right subtree, the next entry is the first ancestor reached from its
                // left side.
                par = currentnode.parrent;

                // Climbs while currentnode is the right child of par. The rightchild test keeps
                // IsNodeAt from indexing -1, and after one step currentnode is a stored entry, so
                // the reference test matches. Example: in root 20 with children 10 and 30, from 10
                // the loop stops at once and 20 is returned; from 30 it climbs to 20, par becomes
                // -1, and the result is null.
                while (par != -1 && node[par].rightchild != -1 && IsNodeAt(currentnode, node[par].rightchild))
                {
                    currentnode = node[par];
                    par = node[par].parrent;
                }

                // A par of -1 means currentnode held the largest key.
                if (par != -1)
                    return node[par];
                else
                    return null;
            }
        }

        //////////////////////////////////
        //
        // function GetPreviousNode
        //    Get the previous node from the current
        //
        //////////////////////////////////
        public T GetPreviousNode(T currentnode)
        {
            int par, prev;

            // Mirror of GetNextNode: with a left subtree, the previous key is that subtree's
            // rightmost entry.
            if (currentnode.leftchild != -1)
            {
                prev = TreeMaximum(currentnode.leftchild);

                if (prev != -1)
                    return node[prev];
                else
                    return null;
            }
            else
            {
                par = currentnode.parrent;

                // Climbs while currentnode is the left child of par. The first ancestor reached
                // from its right side holds the previous key, and -1 means currentnode was the
                // smallest.
                while (par != -1 && node[par].leftchild != -1 && IsNodeAt(currentnode, node[par].leftchild))
                {
                    currentnode = node[par];
                    par = node[par].parrent;
                }

                if (par != -1)
                    return node[par];
                else
                    return null;
            }
        }

        /// <summary>
        /// Whether entry is the node stored at index, or a copy of it from GetNode (same key and
        /// links).
        /// </summary>
        bool IsNodeAt(T entry, int index)
        {
            // Reference equality covers entries handed out by the GetNth, GetNext and GetPrevious
            // methods. The field comparison covers a copy, matching on key and all three links.
            return entry == node[index] || (entry.key == node[index].key && entry.parrent == node[index].parrent &&
                   entry.leftchild == node[index].leftchild && entry.rightchild == node[index].rightchild);
        }

        /// <summary>
        /// Returns the stored entry with the smallest key at or above value, or null when every key
        /// is below value or the tree is empty.
        /// </summary>
        public T GetNodeWithEqualOrBiggerValue(double value)
        {
            int index;

            index = GetNodeWithEqualOrBiggerValue(root, value);

            if (index != -1)
                return node[index];

            return null;
        }

        //////////////////////////////////
        //
        // function CheckRedBlackTreeCorrectness
        //    Check the correctness of the construction of the nodes
        //
        //////////////////////////////////
        public bool CheckRedBlackTreeCorrectness()
        {
            // Any broken rule is logged and handed to Misc.Exit; the method itself only returns
            // true. It first checks the links slot by slot, then walks the tree to check colors
            // and black counts.
            Misc.LogOutput("CheckRedBlackTreeCorrectness\r\n");

            // An empty tree has nothing to check.
            if (node.Count == 0)
            {
                Misc.LogOutput("End of CheckRedBlackTreeCorrectness\r\n");
                return true;
            }

            int currentnodeindex;
            int blackcount;
            int i;
            int blackcountcheck;
            int parrentindex;

            // parrentindex records the entry the walk just came from. The loop below uses it,
            // without a stack, to tell a finished left subtree from one not yet entered.
            parrentindex = -1;
            currentnodeindex = root;

            blackcount = 0; //this will be num of blacks from root to a leaf

            blackcountcheck = -1; //set at the first leaf, all leaves should get same value

            // blackcount counts the black entries on the path from the root to currentnodeindex,
            // the root included.
            if (node[currentnodeindex].color == false)
                blackcount++;

            // root must name a slot whenever the list holds entries.
            if (node.Count > 0 && !(root >= 0 && root < node.Count))
            {
                Misc.LogOutput(string.Format("Fatal Error: root is illegal index: root: {0}, node.Count: {1}\r\n", root, node.Count));
                Misc.Exit();
            }

            for (i = 0; i < node.Count; i++)
            {
                if (!(node[i].color == false || node[i].color == true))
                {
                    Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, has an illegal color\r\n", i, node[i].key));
                    Misc.Exit();
                }

                // A parent link must point into the list, at an entry that names this slot as one
                // of its children.
                if (node[i].parrent != -1)
                {
                    if (!(node[i].parrent >= 0 && node[i].parrent < node.Count))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, has an illegal parrent index\r\n", i, node[i].key));
                        Misc.Exit();
                    }
                    else
                        if (!(node[node[i].parrent].leftchild == i || node[node[i].parrent].rightchild == i))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0} key: {1}, has a parrent who does not have him as a child\r\n", i, node[i].key));
                        Misc.Exit();
                    }
                }

                // A child link must point into the list, and the child's parent link must point
                // back to this slot.
                if (node[i].leftchild != -1)
                {
                    if (!(node[i].leftchild >= 0 && node[i].leftchild < node.Count))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, has an illegal leftchild index\r\n", i, node[i].key));
                        Misc.Exit();
                    }
                    else
                        if (!(node[node[i].leftchild].parrent == i))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, has a leftchild who does not have him as a parrent\r\n", i, node[i].key));
                        Misc.Exit();
                    }
                }

                if (node[i].rightchild != -1)
                {
                    if (!(node[i].rightchild >= 0 && node[i].rightchild < node.Count))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, has an illegal rightchild index\r\n", i, node[i].key));
                        Misc.Exit();
                    }
                    else
                        if (!(node[node[i].rightchild].parrent == i))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, has a rightchild who does not have him as a parrent\r\n", i, node[i].key));
                        Misc.Exit();
                    }
                }
            }

            do
            {//Try to traverse as far as possible to the left. Count what color the nodes are that we visit

                // Descends left unless the left child is where the walk came from, which marks the
                // left subtree as done.
                while (node[currentnodeindex].leftchild != -1 && node[currentnodeindex].leftchild != parrentindex)
                {
                    parrentindex = currentnodeindex;
                    currentnodeindex = node[currentnodeindex].leftchild;

                    if (node[currentnodeindex].color == false)
                        blackcount++;
                }

                // The first path to an entry with a missing child sets the black count that all
                // such paths must match.
                if (blackcountcheck == -1)
                    blackcountcheck = blackcount;

                // A red entry may not have a red child.
                if (node[currentnodeindex].color == true)
                {
                    if (node[currentnodeindex].leftchild != -1 && node[node[currentnodeindex].leftchild].color == true)
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, leftchild is not black\r\n", currentnodeindex, node[currentnodeindex].key));
                        Misc.Exit();
                    }

                    if (node[currentnodeindex].rightchild != -1 && node[node[currentnodeindex].rightchild].color == true)
                    {
                        Misc.LogOutput(string.Format("Fatal Error: node {0}, key: {1}, rightchild is not black\r\n", currentnodeindex, node[currentnodeindex].key));
                        Misc.Exit();
                    }
                }

                // An entry with a missing child ends a root-to-leaf path, so its black count is
                // compared with the first one.
                if (node[currentnodeindex].leftchild == -1 || node[currentnodeindex].rightchild == -1)
                {//if leaf-node, check if the number of black nodes is correct

                    if (blackcount != blackcountcheck)
                    {
                        Misc.LogOutput("Fatal Error: not all branches in Red Black Tree have same number of black nodes\r\n");
                        Misc.Exit();
                    }
                }


                // try to traverse to the right down a path.

                if (node[currentnodeindex].rightchild != -1)
                {
                    // Steps into the right subtree, whose entries are visited next.
                    parrentindex = currentnodeindex;
                    currentnodeindex = node[currentnodeindex].rightchild;

                    if (node[currentnodeindex].color == false)
                        blackcount++;
                }
                else
                {//no right child, go up a level. Numbers of black nodes are also calculated correctly 
                    // Each climbing step drops currentnode's black from blackcount and moves to
                    // its parent. The climb stops at an entry whose key is greater than the
                    // starting one, the first ancestor whose left subtree is now done, and that
                    // ancestor's own black stays counted. Example: in root 20 with children 10 and
                    // 30, climbing from 10 passes 10 and stops at 20; climbing from 30 passes 30
                    // and 20 and leaves the tree.
                    parrentindex = currentnodeindex;

                    while (node[currentnodeindex].key <= node[parrentindex].key)
                    {
                        if (node[currentnodeindex].color == false)
                            blackcount--;

                        currentnodeindex = node[currentnodeindex].parrent;

                        if (currentnodeindex == -1)
                            break;
                    }

                    // Leaving the tree above the root means every entry has been visited.
                    if (currentnodeindex == -1)
                        break;

                    // Marking the left child as the last visited slot keeps the next pass from
                    // descending into it again.
                    if (node[currentnodeindex].leftchild != -1)
                    {
                        // the left path at that level is already visited
                        parrentindex = node[currentnodeindex].leftchild;
                    }

                }

            } while (true);


            // Reached only after the walk climbs above the root.
            Misc.LogOutput("End of CheckRedBlackTreeCorrectness\r\n");
            return true;
        }



        //////////////////////////////////
        //
        // function Print
        //    just print out the tree-structure(contents of nodes)
        public void Print()
        {
            // Lists slots in storage order, not key order. clr prints the color flag, true for
            // red, and each neighbour is shown with its slot and key.
            Misc.LogOutput(string.Format("node.Count = {0}, root = {1}\r\n", node.Count, root));
            for (int i = 0; i < node.Count; i++)
            {
                Misc.LogOutput(string.Format("node {0}: key: {1}, clr = {2},", i, node[i].key, node[i].color));

                if (node[i].parrent != -1)
                    Misc.LogOutput(string.Format(" par: {0}, {1},", node[i].parrent, node[node[i].parrent].key));
                else
                    Misc.LogOutput(" par: -1,");

                if (node[i].leftchild != -1)
                    Misc.LogOutput(string.Format(" left: {0}, {1},", node[i].leftchild, node[node[i].leftchild].key));
                else
                    Misc.LogOutput(" left: -1,");

                if (node[i].rightchild != -1)
                    Misc.LogOutput(string.Format(" right: {0}, {1}\r\n", node[i].rightchild, node[node[i].rightchild].key));
                else
                    Misc.LogOutput(" right: -1\r\n");

            }
        }

        //////////////////////////////////
        //
        // function Insert
        //    inserts the new entry in the tree. 
        //
        //    Insert() is internal because it do not rebalance the tree. 
        //
        //////////////////////////////////
        bool Insert(T newentry)
        {
            // An empty list with root still set would send the descent below into a slot that does
            // not exist.
            if (!(node.Count != 0 || root == -1))
            {
                Misc.LogOutput("Fatal Error: RedBlackTreeTemplate::Insert: node.Count == 0 && root != -1\r\n");
                Misc.Exit();
            }

            int x, y;
            object newentryobject;

            y = -1;
            x = root;

            // Plain binary-search-tree descent from the root; y trails x as the parent of the spot
            // where the new entry will hang.
            while (x != -1)
            {
                y = x;

                // Equal keys go right, so a new entry lands after every entry with the same key in
                // key order.
                if (newentry.key < node[x].key)
                    x = node[x].leftchild;
                else
                    x = node[x].rightchild;
            }

            // The list stores what newentry's Copy returns; its links are set here and its color
            // by RedBlackInsert.
            newentry.Copy(out newentryobject);

            node.Add((T)newentryobject);

            node[node.Count - 1].parrent = y;
            node[node.Count - 1].leftchild = -1;
            node[node.Count - 1].rightchild = -1;

            // A y of -1 means the descent never started, so the new entry becomes the root.
            if (y == -1)
            { //Tree was empty
                root = node.Count - 1;
            }
            else
            {
                // The same comparison as in the descent picks the side, so equal keys again go
                // right.
                if (node[node.Count - 1].key < node[y].key)
                    node[y].leftchild = node.Count - 1;
                else
                    node[y].rightchild = node.Count - 1;
            }

            // Insert has no failing path, and RedBlackInsert relies on the new entry being in the
            // last slot.
            return true;
        }


        //////////////////////////////////
        //
        // function RedBlackDelete
        //    Delete the node with the given index and rebalance the tree.
        //
        //////////////////////////////////
        void RedBlackDelete(int nodeindex)
        {
            // Removes the entry at nodeindex in three stages. First it splices out one entry y,
            // then rebalances if y was black, and finally moves the last list entry into y's slot
            // so the list stays packed.
            int x, y, parent, sibling;

            // Out-of-range indexes are ignored.
            if ((nodeindex >= 0 && nodeindex < node.Count))
            {
                // y is the entry that actually leaves the tree. It is nodeindex itself when that
                // entry has at most one child, otherwise its successor, which has no left child.
                if (node[nodeindex].leftchild == -1 || node[nodeindex].rightchild == -1)
                    y = nodeindex;
                else
                    y = TreeSuccessor(nodeindex);

                // x is y's only child, or -1, and takes y's place.
                if (node[y].leftchild != -1)
                    x = node[y].leftchild;
                else
                    x = node[y].rightchild;

                if (x != -1)
                    node[x].parrent = node[y].parrent;

                // When y is the root, x becomes the root. If x is -1, the tree has no root while y
                // still sits in the list until the packing step.
                if (node[y].parrent == -1)
                {
                    root = x;
                }
                else
                {
                    if (y == node[node[y].parrent].leftchild)
                    {
                        node[node[y].parrent].leftchild = x;
                    }
                    else
                    {
                        node[node[y].parrent].rightchild = x;
                    }
                }

                // When the successor was spliced out, its payload moves into nodeindex's slot
                // while nodeindex keeps its color and links. The tree keeps its shape, and y's
                // slot is left unused.
                if (y != nodeindex)
                {//copyvalue only if not properly deleted

                    bool tempcol = node[nodeindex].color;
                    int templeft = node[nodeindex].leftchild;
                    int tempright = node[nodeindex].rightchild;
                    int temppar = node[nodeindex].parrent;

                    object nodeyobject;

                    node[y].Copy(out nodeyobject);

                    node[nodeindex] = (T)nodeyobject;

                    node[nodeindex].color = tempcol;
                    node[nodeindex].leftchild = templeft;
                    node[nodeindex].rightchild = tempright;
                    node[nodeindex].parrent = temppar;
                }

                // Removing a red y leaves every black count intact; a black y leaves paths through
                // x one black short.
                if (node[y].color == false)
                { //deleted node was black, so we have to rebalance the tree

                    // x carries the missing black up the tree until it reaches a red entry or the
                    // root, and the blackening after the loop settles it there.
                    while (x != root && (x == -1 || node[x].color == false))
                    {
                        // x can be -1 only on the first pass. y's parent link still names x's
                        // parent then, since only the parent's child link was changed.
                        if (x == -1)
                            parent = node[y].parrent;
                        else
                            parent = node[x].parrent;

                        // When x is -1, this compares -1 with the parent's children. A black y
                        // leaves a sibling subtree holding at least one black entry, so only x's
                        // side can be -1.
                        if (x == node[parent].leftchild)
                        {
                            sibling = node[parent].rightchild;

                            // A red sibling is turned black and rotated above the parent, giving x
                            // a black sibling and leading into one of the later cases.
                            if (node[sibling].color == true)
                            { //Simple case 1
                                node[sibling].color = false;
                                node[parent].color = true;
                                LeftRotate(parent);
                                sibling = node[parent].rightchild;
                            }

                            // When both of the sibling's children are black (a missing child
                            // counts as black), the sibling turns red and the shortage moves up to
                            // the parent.
                            if ((node[sibling].rightchild == -1 || node[node[sibling].rightchild].color == false) && (node[sibling].leftchild == -1 || node[node[sibling].leftchild].color == false))
                            {//Simple case 2
                                node[sibling].color = true;
                                x = parent;
                            }
                            else
                            {
                                // A black far child with a red near child is handled by rotating
                                // at the sibling, which makes the red child the new sibling, now
                                // with a red far child.
                                if (node[sibling].rightchild == -1 || node[node[sibling].rightchild].color == false)
                                { //Simple case 3
                                    if (node[sibling].leftchild != -1)
                                        node[node[sibling].leftchild].color = false;
                                    node[sibling].color = true;
                                    RightRotate(sibling);
                                    sibling = node[parent].rightchild;
                                }

                                // The sibling takes the parent's color, and the parent and far
                                // child turn black. The rotation at the parent then adds the
                                // missing black to x's side, and setting x to root ends the loop.
                                node[sibling].color = node[parent].color;   //Simple case 4
                                node[parent].color = false;
                                if (node[sibling].rightchild != -1)
                                    node[node[sibling].rightchild].color = false;
                                LeftRotate(parent);
                                x = root;
                            }
                        }
                        else
                        {
                            // Mirror of the branch above with left and right swapped.
                            sibling = node[parent].leftchild;

                            if (node[sibling].color == true)
                            { //Simple case 1
                                node[sibling].color = false;
                                node[parent].color = true;
                                RightRotate(parent);
                                sibling = node[parent].leftchild;
                            }

                            if ((node[sibling].rightchild == -1 || node[node[sibling].rightchild].color == false) && (node[sibling].leftchild == -1 || node[node[sibling].leftchild].color == false))
                            {//Simple case 2
                                node[sibling].color = true;
                                x = parent;
                            }
                            else
                            {
                                if (node[sibling].leftchild == -1 || node[node[sibling].leftchild].color == false)
                                { //Simple case 3
                                    if (node[sibling].rightchild != -1)
                                        node[node[sibling].rightchild].color = false;
                                    node[sibling].color = true;
                                    LeftRotate(sibling);
                                    sibling = node[parent].leftchild;
                                }

                                node[sibling].color = node[parent].color;   //Simple case 4
                                node[parent].color = false;
                                if (node[sibling].leftchild != -1)
                                    node[node[sibling].leftchild].color = false;
                                RightRotate(parent);
                                x = root;
                            }
                        }
                    }

                    // Blackens the red entry where the climb stopped, or the root; an x of -1
                    // leaves nothing to color.
                    if (x != -1)
                        node[x].color = false;
                }

                int nodecount;

                // Packing: the last entry moves into y's now unused slot.
                nodecount = node.Count;

                // remove y duplicate
                if (y != (nodecount - 1))
                {
                    //copy last to index y
                    object ytemp;

                    // Slot y receives what the last entry's Copy returns. Every link that named
                    // the last slot is then pointed at y, reading from the last slot, which
                    // RemoveLast drops only afterwards.
                    node[nodecount - 1].Copy(out ytemp);

                    node[y] = (T)ytemp;

                    // The parent's child link that named the last slot now names y.
                    if (node[nodecount - 1].parrent != -1)
                    {
                        if (node[node[nodecount - 1].parrent].leftchild == (nodecount - 1))
                        {
                            node[node[nodecount - 1].parrent].leftchild = y;
                        }
                        else
                        {
                            node[node[nodecount - 1].parrent].rightchild = y;
                        }
                    }

                    // Children of the moved entry get y as their parent.
                    if (node[nodecount - 1].leftchild != -1)
                    {
                        node[node[nodecount - 1].leftchild].parrent = y;
                    }

                    if (node[nodecount - 1].rightchild != -1)
                    {
                        node[node[nodecount - 1].rightchild].parrent = y;
                    }

                    // root follows the entry if it was the one moved.
                    if (root == (nodecount - 1))
                    {
                        root = y;
                    }
                }
                // If y already was the last slot, removing it is enough. Afterwards, slot numbers
                // held by callers, such as those passed to GetNode, may name a different entry.
                node.RemoveLast();
            }
        }


        //////////////////////////////////
        //
        // function LeftRotate
        //
        //////////////////////////////////
        void LeftRotate(int xnode)
        {
            int ynode;

            // Lifts xnode's right child ynode into xnode's place, which requires xnode to have a
            // right child; the in-order sequence of keys is unchanged.
            ynode = node[xnode].rightchild;
            // ynode's left subtree holds keys between xnode and ynode, so it becomes xnode's right
            // subtree.
            node[xnode].rightchild = node[ynode].leftchild;

            if (node[ynode].leftchild != -1)
                node[node[ynode].leftchild].parrent = xnode;

            // ynode takes over xnode's parent link, and that parent's child link, or root, is
            // redirected to ynode.
            node[ynode].parrent = node[xnode].parrent;

            if (node[xnode].parrent == -1)
            {
                root = ynode;
            }
            else
            {
                if (xnode == node[node[xnode].parrent].leftchild)
                {
                    node[node[xnode].parrent].leftchild = ynode;
                }
                else
                {
                    node[node[xnode].parrent].rightchild = ynode;
                }
            }

            // xnode finally hangs under ynode as its left child.
            node[ynode].leftchild = xnode;
            node[xnode].parrent = ynode;
        }

        //////////////////////////////////
        //
        // function RightRotate
        //
        //////////////////////////////////
        void RightRotate(int xnode)
        {
            int ynode;

            // Mirror of LeftRotate: xnode's left child rises, which requires xnode to have a left
            // child.
            ynode = node[xnode].leftchild;
            node[xnode].leftchild = node[ynode].rightchild;

            if (node[ynode].rightchild != -1)
                node[node[ynode].rightchild].parrent = xnode;

            node[ynode].parrent = node[xnode].parrent;

            if (node[xnode].parrent == -1)
            {
                root = ynode;
            }
            else
            {
                if (xnode == node[node[xnode].parrent].leftchild)
                {
                    node[node[xnode].parrent].leftchild = ynode;
                }
                else
                {
                    node[node[xnode].parrent].rightchild = ynode;
                }
            }

            // xnode hangs under ynode as its right child.
            node[ynode].rightchild = xnode;
            node[xnode].parrent = ynode;
        }


        //////////////////////////////////
        //
        // function TreeMinimum
        //
        //////////////////////////////////
        int TreeMinimum(int startnode)
        {
            // An out-of-range start, including -1 for an empty tree, gives -1. Otherwise the
            // method follows left links down to the smallest key under startnode.
            if (startnode < 0 || startnode >= node.Count)
                return -1;

            while (node[startnode].leftchild != -1)
                startnode = node[startnode].leftchild;

            return startnode;
        }

        //////////////////////////////////
        //
        // function TreeMaximum
        //
        //////////////////////////////////
        int TreeMaximum(int startnode)
        {
            // Mirror of TreeMinimum, following right links to the largest key.
            if (startnode < 0 || startnode >= node.Count)
                return -1;

            while (node[startnode].rightchild != -1)
                startnode = node[startnode].rightchild;

            return startnode;
        }

        //////////////////////////////////
        //
        // function TreeSuccessor
        //
        //////////////////////////////////
        int TreeSuccessor(int startnode)
        {
            int y;

            if (startnode < 0 || startnode >= node.Count)
                return -1;

            // With a right subtree, the successor is that subtree's leftmost entry.
            if (node[startnode].rightchild != -1)
                return TreeMinimum(node[startnode].rightchild);
            else
            {
                // Otherwise the method climbs while startnode is a right child. The first ancestor
                // reached from its left is the successor, and -1 means startnode held the largest
                // key.
                y = node[startnode].parrent;

                while (y != -1 && startnode == node[y].rightchild)
                {
                    startnode = y;
                    y = node[y].parrent;
                }
                return y;
            }
        }

        //////////////////////////////////
        //
        // function TreePredecessor
        //
        //////////////////////////////////
        int TreePredecessor(int startnode)
        {
            int y;

            if (startnode < 0 || startnode >= node.Count)
                return -1;

            // Mirror of TreeSuccessor: the rightmost entry of the left subtree, or else the first
            // ancestor reached from its right, with -1 after the smallest key.
            if (node[startnode].leftchild != -1)
                return TreeMaximum(node[startnode].leftchild);
            else
            {
                y = node[startnode].parrent;

                while (y != -1 && startnode == node[y].leftchild)
                {
                    startnode = y;
                    y = node[y].parrent;
                }
                return y;
            }
        }

        //////////////////////////////////
        //
        // function GetNodeWithValue
        //
        //////////////////////////////////
        int GetNodeWithValue(int startnode, double value)
        {
            // Binary search for an exact key; it returns the first match on the path, or -1 when
            // the path runs off the tree.
            if (startnode < 0 || startnode >= node.Count)
                return -1;

            while (startnode != -1 && value != node[startnode].key)
            {
                if (value < node[startnode].key)
                    startnode = node[startnode].leftchild;
                else
                    startnode = node[startnode].rightchild;
            }

            return startnode;
        }

        //////////////////////////////////
        //
        // function GetNodesWithClosestValues
        //
        //////////////////////////////////
        void GetNodesWithClosestValues(int startnode, double value, out int lowerindex, out int higherindex)
        {
            int nearestindex;

            // Both results start at -1, which is also what an empty tree returns.
            lowerindex = higherindex = -1;

            if (startnode < 0 || startnode >= node.Count)
                return;

            // nearestindex tracks the last entry visited. When the key is absent, value would sit
            // right next to it in key order.
            nearestindex = -1;

            while (startnode != -1 && value != node[startnode].key)
            {
                nearestindex = startnode;

                if (value < node[startnode].key)
                    startnode = node[startnode].leftchild;
                else
                    startnode = node[startnode].rightchild;
            }

            // The loop ran at least once here, since a root equal to value would have ended it
            // with a match, so nearestindex is a real slot.
            if (startnode == -1)
            {// exact value was not found. 

                // Falling off the left of nearestindex puts value between its predecessor and
                // nearestindex; falling off the right puts value between nearestindex and its
                // successor. Example: with root 20 and children 10 and 30, value 15 ends right of
                // 10, so lower is 10 and higher is TreeSuccessor(10) = 20.
                if (value < node[nearestindex].key)
                {
                    lowerindex = TreePredecessor(nearestindex);
                    higherindex = nearestindex;
                }
                else
                {
                    lowerindex = nearestindex;
                    higherindex = TreeSuccessor(nearestindex);
                }
            }
            else
            {// exact value was found 
                // An exact match reports the keys on either side of it, not the match itself.
                if (value == node[startnode].key)
                {
                    lowerindex = TreePredecessor(startnode);
                    higherindex = TreeSuccessor(startnode);
                }
            }
        }


        //////////////////////////////////
        //
        // function GetNodeWithEqualOrBiggerValue
        //
        //////////////////////////////////
        int GetNodeWithEqualOrBiggerValue(int startnode, double value)
        {
            int lastnode;

            if (startnode < 0 || startnode >= node.Count)
                return -1;

            // lastnode trails the search as the last entry visited.
            lastnode = -1;

            while (startnode != -1 && value != node[startnode].key)
            {
                lastnode = startnode;

                if (value < node[startnode].key)
                    startnode = node[startnode].leftchild;
                else
                    startnode = node[startnode].rightchild;
            }

            // As in GetNodesWithClosestValues, lastnode is a real slot whenever the search misses.
            if (startnode == -1)
            {// exact value was not found. 
                // Falling off the left means lastnode holds the smallest key above value; falling
                // off the right means the answer is lastnode's successor. Example: with root 20
                // and children 10 and 30, value 25 gives 30, value 15 gives TreeSuccessor(10) =
                // 20, and value 35 gives -1.
                if (value < node[lastnode].key)
                    return lastnode;
                else
                    return TreeSuccessor(lastnode);
            }

            return startnode;
        }
    }
}
