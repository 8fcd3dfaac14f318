/*
 * Keeps a set of edges, each with two Vector2D endpoints and two integer indices, in a red-black
 * tree held in a fixed-capacity array. Edges are ordered by the x-coordinate each one has at the
 * height (y) of a query point. RedBlackInsert adds a node through Insert and then restores the
 * red/black rules by recolouring and rotating. RedBlackDelete finds a node by point, unlinks it,
 * rebalances, and moves the last slot into the freed one, so live nodes fill slots 0 to
 * nodecount-1. Lookups descend the same ordering with a tolerance and return neighbours, which
 * GetIndexOfEdge turns into edge numbers.
 */
namespace MyGame
{
    class RedBlackTreeTriangulate
    {
        /// <summary>
        /// Number of live nodes; it is also the slot the next Insert writes to, because deletion
        /// keeps live nodes packed into slots 0 to nodecount-1.
        /// </summary>
        private int nodecount;
        /// <summary>
        /// Capacity fixed at construction; Insert refuses to add once nodecount reaches it, since
        /// the array is never grown.
        /// </summary>
        private int nodemax;
        /// <summary>
        /// Slot of the root node, or -1 when the tree is empty; rotations and the compaction step
        /// of deletion update it whenever the root moves.
        /// </summary>
        private int root;
        /// <summary>
        /// Node storage; parrent, leftchild and rightchild are slot indices with -1 meaning no
        /// node, and color true means red, false black.
        /// </summary>
        private MyArray<RBTNodeTriangulate> node;

        /// <summary>
        /// Allocates all max slots up front and starts with an empty tree: root -1 and no nodes.
        /// </summary>
        public RedBlackTreeTriangulate(int max)
        {
            nodemax = max;
            nodecount = 0;
            root = -1;
            node = new MyArray<RBTNodeTriangulate>(nodemax);
        }

        /************************
         * PRINT FUNCTIONS
         ***********************/
        public int GetNumberOfNodes()
        {
            return nodecount;
        }

        /// <summary>
        /// Adds an edge and rebalances: Insert places the new node as a leaf by ordinary search,
        /// then the loop below repairs any red node that has a red parent. Returns false only when
        /// Insert reports the array is full.
        /// </summary>
        public bool RedBlackInsert(Vector2D vector1, Vector2D vector2, int index1, int index2)
        {
            bool status = Insert(vector1, vector2,  index1, index2);
            if (status)
            {
                // After a successful Insert the new node sits in slot nodecount-1, because Insert
                // writes at the old nodecount and then increments it.
                int nodeindex = nodecount-1;
                
                // A new leaf is red, so black counts along every path stay equal and only the
                // no-red-parent rule can be broken.
                node[nodeindex].color = true; //RED

                // Checking that the parent is not the root guarantees a grandparent exists for the
                // lookups below.
                while (nodeindex != root && //is not a root
                       node[nodeindex].parrent != root && //is not child of root
                       node[node[nodeindex].parrent].color) //is RED
                {
                    // The parent is the grandparent's left child, so the uncle is on the right;
                    // the else branch mirrors every step with left and right swapped.
                    if (node[nodeindex].parrent ==
                        node[node[node[nodeindex].parrent].parrent].leftchild)
                    {
                        int uncle = node[node[node[nodeindex].parrent].parrent].rightchild;
                        // Red uncle: parent and uncle turn black and the grandparent turns red,
                        // leaving black counts unchanged; the grandparent may now clash with its
                        // own parent, so the loop continues from it.
                        if (uncle != -1 && node[uncle].color)
                        {
                            node[node[nodeindex].parrent].color = false;
                            node[uncle].color = false;
                            node[node[node[nodeindex].parrent].parrent].color = true;
                            nodeindex = node[node[nodeindex].parrent].parrent;
                        }
                        else
                        {
                            // Black or missing uncle with the node as the inner (right) child:
                            // rotating at the parent makes the former parent the outer child,
                            // which the next step then handles.
                            if (nodeindex == node[node[nodeindex].parrent].rightchild)
                            {
                                nodeindex = node[nodeindex].parrent;
                                LeftRotate(nodeindex);
                            }
                            // Outer child: the parent turns black, the grandparent red, and
                            // rotating the grandparent right lifts the parent into its place. The
                            // parent is now black, so the loop ends.
                            node[node[nodeindex].parrent].color = false;
                            node[node[node[nodeindex].parrent].parrent].color = true;
                            RightRotate(node[node[nodeindex].parrent].parrent);
                        }
                    }
                    else
                    {
                        // Mirror case, worked: inserting keys 1, 2, 3 in order gives black 1 with
                        // red right child 2. Then 3 goes right of 2 and the uncle (left of 1) is
                        // -1. Because 3 is already the outer child, 2 turns black, 1 turns red,
                        // and LeftRotate(1) leaves 2 as black root with red children 1 and 3.
                        int uncle = node[node[node[nodeindex].parrent].parrent].leftchild;
                        if (uncle != -1 && node[uncle].color)
                        {
                            node[node[nodeindex].parrent].color = false;
                            node[uncle].color = false;
                            node[node[node[nodeindex].parrent].parrent].color = true;
                            nodeindex = node[node[nodeindex].parrent].parrent;
                        }
                        else
                        {
                            if (nodeindex == node[node[nodeindex].parrent].leftchild)
                            {
                                nodeindex = node[nodeindex].parrent;
                                RightRotate(nodeindex);
                            }
                            node[node[nodeindex].parrent].color = false;
                            node[node[node[nodeindex].parrent].parrent].color = true;
                            LeftRotate(node[node[nodeindex].parrent].parrent);
                        }
                    }
                }

                // The red-uncle case can turn the root red when the grandparent was the root;
                // forcing it black restores the root rule and adds one black to every path
                // equally.
                node[root].color = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the edge found at the point's height (x within 1e-6 of the edge's x there); if
        /// none matches, it logs a fatal error and calls Misc.Exit.
        /// </summary>
        public void RedBlackDelete(Vector2D vector)
        {
            int index = GetNodeWithValue(root, vector);
            if (index >= 0)
            {
                RedBlackDelete(index);
            }
            else
            {
                Misc.LogOutput("Fatal Error: BlackTreeTriangulate::RedBlackDelete:index = -1\n");
                Misc.Exit();
            }
        }

        //retruns true if point of key is in tree
        public bool IsValueInTree(Vector2D vector)
        {
            // Uses the same lookup and 1e-6 tolerance as RedBlackDelete, so a true result means a
            // delete with the same point finds a node.
            int index = GetNodeWithValue(root, vector);
            if (index >= 0)
                return true;
            return false;
        }

        //returns index of node containing 2 closest smaller or equel values to key AND values which are greater
        public void GetClosestValues(Vector2D vector,
                                     out int lower, //index of biggest value which is smaller or equal to key
                                     out int higher) //index of smalles value which is greater to key
        {
            int lowerindex;
            int higherindex;
            // Neighbours are found as node slots with 1e-4 tolerance. On an exact match, the
            // matching edge appears in neither output, only its predecessor and successor.
            GetNodesWithClosestValues(root, vector, out lowerindex, out higherindex);

            // A side with no neighbour stays -1; otherwise the slot is turned into an edge number,
            // since slots can change after a deletion.
            if (lowerindex != -1)
                lower = GetIndexOfEdge(lowerindex);
            else lower = lowerindex;

            if (higherindex != -1)
                higher = GetIndexOfEdge(higherindex);
            else higher = higherindex;
        }

        /// <summary>
        /// Like GetClosestValues, but also reports in ontopkey the edge the point lies on (within
        /// 1e-4); each output is an edge number from GetIndexOfEdge, or -1 when there is none.
        /// </summary>
        public void GetClosestAndOnTopValues(Vector2D vector,
                                             out int leftkey, //index of biggest value which is smaller or equal to key
                                             out int ontopkey, //index where values equals key
                                             out int rightkey) //index of smalles value which is greater to key
        {
            int leftindex;
            int ontopindex;
            int rightindex;
            // Works in node slots first; the outputs are then translated to edge numbers the same
            // way GetClosestValues does.
            GetClosestAndOnTopNodes(vector, out leftindex, out ontopindex, out rightindex);

            if (leftindex != -1)
                leftkey = GetIndexOfEdge(leftindex);
            else leftkey = leftindex;

            if (ontopindex != -1)
                ontopkey = GetIndexOfEdge(ontopindex);
            else ontopkey = ontopindex;

            if (rightindex != -1)
                rightkey = GetIndexOfEdge(rightindex);
            else rightkey = rightindex;
        }

        /// <summary>
        /// This is an O(n)-operation, it goes over each node of the 
        /// tree and checks all properties for colors
        /// Only use this for debugging purposes
        /// </summary>
        /// <returns></returns>
        public bool CheckRedBlackTreeCorrectness()
        {//preorder tree traverse
            // Validates the tree in two passes. First it checks that every parent and child link
            // is in range and mirrored by the other node. Then an iterative in-order walk checks
            // that red nodes have no red children and that every node with a missing child has the
            // same black count from the root. Any failure logs and calls Misc.Exit instead of
            // returning false.
            Misc.LogOutput("CheckRedBlackTreeCorrectness\n");

            // The walk uses no stack: oldnode remembers where control came from, so the left
            // descent does not re-enter a subtree already finished.
            int oldnode = -1;
            int currentnode = root;
            int blackcount = 0;
            int redcount = 0;
            // Stays -1 until the leftmost node is reached; that node's black count becomes the
            // reference every other path is compared against.
            int blackheight = -1;
            if (currentnode != -1 && !node[currentnode].color)
                blackcount += 1;
            if (currentnode != -1 && node[currentnode].color)
                redcount += 1;

            // Since live nodes are packed into 0..nodecount-1, a non-empty tree must have its root
            // inside that range.
            if (nodecount > 0 && (root < 0 || root >= nodecount))
            {
                Misc.LogOutput("Fatal Error: root is illegal index: root: " + root + ", nodecount: " + nodecount + "\n");
                Misc.Exit();
            }

            // First pass checks links slot by slot without walking the tree, so dangling indices
            // are caught before the walk could follow them.
            for (int i = 0; i < nodecount; i++)
            {
                if (node[i].color && !node[i].color)
                {
                    Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has an illegal color\n");
                    Misc.Exit();
                }

                if (node[i].parrent != -1)
                {
                    if (node[i].parrent >= nodecount || node[i].parrent < 0)
                    {
                        Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has an illegal parrent index\n");
                        Misc.Exit();
                    }
                    else if (node[node[i].parrent].leftchild != i &&
                             node[node[i].parrent].rightchild != i)
                    {
                        Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has a parrent who does not have him as a child\n");
                        Misc.Exit();
                    }
                }
                if (node[i].leftchild != -1)
                {
                    if (node[i].leftchild >= nodecount || node[i].leftchild < 0)
                    {
                        Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has an illegal leftchild index\n");
                        Misc.Exit();
                    }
                    else if (node[node[i].leftchild].parrent != i &&
                             node[node[i].leftchild].parrent != i)
                    {
                        Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has a leftchild who does not have him as a parrent\n");
                        Misc.Exit();
                    }
                }
                if (node[i].rightchild != -1)
                {
                    if (node[i].rightchild >= nodecount || node[i].rightchild < 0)
                    {
                        Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has an illegal rightchild index\n");
                        Misc.Exit();
                    }
                    else if (node[node[i].rightchild].parrent != i &&
                             node[node[i].rightchild].parrent != i)
                    {
                        Misc.LogOutput("Fatal Error: node " + i + ", index1: " + node[i].index1 + ", has a rightchild who does not have him as a parrent\n");
                        Misc.Exit();
                    }
                }
            }

            // An empty tree is valid; the walk below would otherwise index node[-1].
            if (currentnode == -1)
                return true;

            while (true)
            {
                //1. Go left and check for casesgoing...
                while (node[currentnode].leftchild != -1 && node[currentnode].leftchild != oldnode)
                {
                    oldnode = currentnode;
                    currentnode = node[currentnode].leftchild;

                    // blackcount and redcount track the colours on the path from the root down to
                    // currentnode, root included.
                    if (!node[currentnode].color) blackcount += 1;
                    if (node[currentnode].color) redcount += 1;
                }

                // The first node reached has no left child, so its black count is the black height
                // of one complete path.
                if (blackheight == -1)
                    blackheight = blackcount;

                // A red node may only have black children; missing children count as black.
                if (node[currentnode].color)
                {
                    if (node[currentnode].leftchild != -1 && node[node[currentnode].leftchild].color)
                    {
                        Misc.LogOutput("Fatal Error: node " + currentnode + ", index1: " + node[currentnode].index1 + ", leftchild is not black\n");
                        Misc.Exit();
                    }
                    if (node[currentnode].rightchild != -1 && node[node[currentnode].rightchild].color)
                    {
                        Misc.LogOutput("Fatal Error: node " + currentnode + ", index1: " + node[currentnode].index1 + ", rightchild is not black\n");
                        Misc.Exit();
                    }
                }
                // A path ends wherever a child is missing, so the black count here must match the
                // reference height.
                if (node[currentnode].leftchild == -1 || node[currentnode].rightchild == -1)
                {
                    if (blackcount != blackheight)
                    {
                        Misc.LogOutput("Fatal Error: not all branches in Red Black Tree have same number of black nodes\n");
                        Misc.Exit();
                    }
                }

                //2. For testing purposes: Go to Rightchild and start Leftchild traverse
                if (node[currentnode].rightchild != -1)
                {
                    oldnode = currentnode;
                    currentnode = node[currentnode].rightchild;

                    if (!node[currentnode].color) blackcount += 1;
                    if (node[currentnode].color) redcount += 1;
                }
                else
                {//if rightchild==-1 travel up the tree to the successor node
                    // No right subtree: climb to the in-order successor, the first ancestor whose
                    // averaged x is larger than the finished node's. Each node left behind has its
                    // colour removed from the counts, and reaching -1 means the walk is complete.
                    oldnode = currentnode;
                    while (GetXCoordinateOfEdge(currentnode) <= GetXCoordinateOfEdge(oldnode))//go up the tree as long as the node is not bigger
                    {
                        if (!node[currentnode].color) blackcount -= 1;
                        if (node[currentnode].color) redcount -= 1;
                        currentnode = node[currentnode].parrent;

                        if (currentnode == -1)
                            break;
                    }

                    // Marking the successor's left child as the place just left stops the next
                    // left descent from going back into the finished subtree.
                    if (currentnode != -1 && node[currentnode].leftchild != -1)
                        oldnode = node[currentnode].leftchild;
                }

                if (currentnode == -1)
                    break;
            }

            // Reached only when every check passed.
            return true;
        }

        /// <summary>
        /// Logs one line per slot in array order, not tree order. Each line gives the node's edge
        /// number, averaged x and colour, plus the slot and averaged x of its parent and children;
        /// every GetXCoordinateOfEdge call rescans all nodes.
        /// </summary>
        public void Print()
        {
            Misc.LogOutput("nodemax = " + nodemax +
                            ", nodecount = " + nodecount +
                            ", root = " + root + "\n");
            for (int i = 0; i < nodecount; i++)
            {
                Misc.LogOutput("node " + i +
                                ": ind: " + GetIndexOfEdge(i) +
                                ", xcoor: " + GetXCoordinateOfEdge(i) +
                                ", clr = " + node[i].color + ",");

                if (node[i].parrent != -1)
                    Misc.LogOutput(" par: " + node[i].parrent +
                                     ", " + GetXCoordinateOfEdge(node[i].parrent) + ",");
                else
                    Misc.LogOutput(" par: -1,");

                if (node[i].leftchild != -1)
                    Misc.LogOutput(" left: " + node[i].leftchild +
                                     ", " + GetXCoordinateOfEdge(node[i].leftchild) + ",");
                else
                    Misc.LogOutput(" left: -1,");

                if (node[i].rightchild != -1)
                    Misc.LogOutput(" right: " + node[i].rightchild +
                                     ", " + GetXCoordinateOfEdge(node[i].rightchild) + "\n");
                else
                    Misc.LogOutput(" right: -1\n");
            }
        }

        /************************
         * EDITING FUNCTIONS
         ***********************/
        public bool Insert(Vector2D vector1, Vector2D vector2, int index1, int index2)
        {
            // The array has exactly nodemax slots, so a full tree logs a fatal error and calls
            // Misc.Exit instead of adding the node.
            if (nodecount == nodemax)
            {
                Misc.LogOutput("Fatal Error: Insert is full\n");
                Misc.Exit();
                return false;
            }

            // Binary-search descent keyed by vector1: at each node the edge's x at vector1.y is
            // compared with vector1.x. A smaller x goes left and an equal or larger one goes
            // right, so equal keys end up on the right.
            int parentnode = -1;
            int currentnode = root;

            while (currentnode != -1)
            {
                parentnode = currentnode;
                double edgex = GetXCoordinateOfHeightOnEdge(currentnode,vector1);

                if(vector1.x < edgex)
                    currentnode = node[currentnode].leftchild;//do a smaller-than comparasion to see wheter checked key is smaller than the key to the node
                else
                    currentnode = node[currentnode].rightchild;
            }
            // The new node takes slot nodecount, the first unused slot, with no children; its
            // colour is left for RedBlackInsert to set.
            node[nodecount] = new RBTNodeTriangulate();
            node[nodecount].index1 = index1;
            node[nodecount].index2 = index2;
            // Endpoints are stored as new Vector2D objects built from the arguments, and index1
            // and index2 are kept for GetIndexOfEdge.
            node[nodecount].v1 = new Vector2D(vector1);
            node[nodecount].v2 = new Vector2D(vector2);
            node[nodecount].parrent = parentnode;
            node[nodecount].leftchild = -1;
            node[nodecount].rightchild = -1;

            if (parentnode == -1)
            {
                root = nodecount;
            }
            else
            {
                // The descent did not keep the last direction taken, so the same comparison is
                // repeated against the parent to pick the side to attach to.
                double edgex = GetXCoordinateOfHeightOnEdge(parentnode, vector1);
                if (vector1.x < edgex)
                    node[parentnode].leftchild = nodecount;
                else
                    node[parentnode].rightchild = nodecount;
            }
            // Incrementing after the write leaves the new node at nodecount-1, where
            // RedBlackInsert looks for it.
            nodecount++;

            return true;
        }
        
        /// <summary>
        /// nach Cormen
        /// deletes node at position z, also z is removed from tree
        /// </summary>
        /// <param name="nodeindex"></param>
        private void RedBlackDelete(int nodeindex)
        {
            // Textbook delete: z is the node to remove and y the node actually unlinked. x is the
            // child that takes y's place (possibly -1), p is x's parent and w is x's sibling
            // during the fix-up.
            int nodeindex_y;
            int nodeindex_z = nodeindex;
            int nodeindex_x;
            int nodeindex_w;
            int nodeindex_p;

            // Out-of-range slots are ignored without any message.
            if (nodeindex_z < 0 ||
                nodeindex_z >= nodecount)
                return;

            // A node with at most one child can be unlinked directly; otherwise its in-order
            // successor, which has no left child, is unlinked and its data moved into z.
            if (node[nodeindex_z].leftchild == -1 ||
                node[nodeindex_z].rightchild == -1)
                nodeindex_y = nodeindex_z;
            else
                nodeindex_y = TreeSuccessor(nodeindex_z);

            // y has at most one child here; x is that child or -1.
            if (node[nodeindex_y].leftchild != -1)
                nodeindex_x = node[nodeindex_y].leftchild;
            else
                nodeindex_x = node[nodeindex_y].rightchild;

            if(nodeindex_x != -1)//-1 ist null
                node[nodeindex_x].parrent = node[nodeindex_y].parrent;

            //benutze die Stelle des zu löschenden knotens fallsdieser die wurzel ist
            if (node[nodeindex_y].parrent == -1)
            {
                // y was the root, so its child, or -1 leaving an empty tree, becomes the root.
                root = nodeindex_x;
            }
            else
            {
                if (nodeindex_y == node[node[nodeindex_y].parrent].leftchild)
                    node[node[nodeindex_y].parrent].leftchild = nodeindex_x;
                else
                    node[node[nodeindex_y].parrent].rightchild = nodeindex_x;
            }

            // Only data moves from y to z, written into z's existing Vector2D objects; z keeps its
            // slot, links and colour, so the tree shape around z is unchanged.
            if (nodeindex_y != nodeindex_z)
            {
                node[nodeindex_z].index1 = node[nodeindex_y].index1;
                node[nodeindex_z].index2 = node[nodeindex_y].index2;
                node[nodeindex_z].v1.x = node[nodeindex_y].v1.x;
                node[nodeindex_z].v1.y = node[nodeindex_y].v1.y;
                node[nodeindex_z].v2.x = node[nodeindex_y].v2.x;
                node[nodeindex_z].v2.y = node[nodeindex_y].v2.y;
            }

            // Removing a black node leaves every path through x one black short. The loop pushes
            // this extra black upward or resolves it by rotations; -1 counts as black, so a
            // missing x keeps the loop going.
            if (!node[nodeindex_y].color)//wenn node schwarz, dann müssen wir aufräumen, ging zuvor vom root-knoten aus
            {
                while (nodeindex_x != root &&
                       (nodeindex_x == -1 || !node[nodeindex_x].color))
                {
                    // When x is -1 there is no node to ask for its parent, so y's former parent,
                    // where x was linked, is used instead.
                    if (nodeindex_x == -1)
                        nodeindex_p = node[nodeindex_y].parrent;
                    else
                        nodeindex_p = node[nodeindex_x].parrent;

                    if (nodeindex_x == node[nodeindex_p].leftchild) // x  ist links
                    {
                        nodeindex_w = node[nodeindex_p].rightchild;
                        // Case 1, red sibling: recolour and rotate at p so x gets a black sibling,
                        // then continue with the remaining cases.
                        if (node[nodeindex_w].color)
                        {
                            node[nodeindex_w].color = false;
                            node[nodeindex_p].color = true;
                            LeftRotate(nodeindex_p);
                            nodeindex_w = node[nodeindex_p].rightchild;
                        }

                        // Case 2, sibling with no red child: making it red removes one black from
                        // its side too. This moves the extra black up to p, and the loop continues
                        // from there.
                        if ((node[nodeindex_w].rightchild == -1 || !node[node[nodeindex_w].rightchild].color) &&
                            (node[nodeindex_w].leftchild == -1 || !node[node[nodeindex_w].leftchild].color))
                        {
                            node[nodeindex_w].color = true;
                            nodeindex_x = nodeindex_p;
                        }
                        else
                        {
                            // Case 3, sibling's far (right) child is black: recolour and rotate
                            // the sibling right. Its near red child becomes the new sibling with a
                            // red far child, which is case 4.
                            if (node[nodeindex_w].rightchild == -1 || !node[node[nodeindex_w].rightchild].color)
                            {
                                if (node[nodeindex_w].leftchild != -1)
                                    node[node[nodeindex_w].leftchild].color = false;
                                node[nodeindex_w].color = true;
                                RightRotate(nodeindex_w);
                                nodeindex_w = node[nodeindex_p].rightchild;
                            }

                            // Case 4: the sibling takes p's colour, p and the far child turn
                            // black, and rotating at p adds one black on x's side. The deficit is
                            // gone, so setting x to root ends the loop.
                            node[nodeindex_w].color = node[nodeindex_p].color;
                            node[nodeindex_p].color = false;
                            if (node[nodeindex_w].rightchild != -1)
                                node[node[nodeindex_w].rightchild].color = false;
                            LeftRotate(nodeindex_p);
                            nodeindex_x = root;
                        }
                    }
                    else
                    {
                        // Mirror of the branch above with left and right swapped, for x being the
                        // right child of p.
                        nodeindex_w = node[nodeindex_p].leftchild;
                        if (node[nodeindex_w].color)
                        {
                            node[nodeindex_w].color = false;
                            node[nodeindex_p].color = true;
                            RightRotate(nodeindex_p);
                            nodeindex_w = node[nodeindex_p].leftchild;
                        }

                        if ((node[nodeindex_w].rightchild == -1 || !node[node[nodeindex_w].rightchild].color) &&
                            (node[nodeindex_w].leftchild == -1 || !node[node[nodeindex_w].leftchild].color))
                        {
                            node[nodeindex_w].color = true;
                            nodeindex_x = nodeindex_p;
                        }
                        else
                        {
                            if (node[nodeindex_w].leftchild == -1 || !node[node[nodeindex_w].leftchild].color)
                            {
                                if(node[nodeindex_w].rightchild != -1)
                                    node[node[nodeindex_w].rightchild].color = false;
                                node[nodeindex_w].color = true;
                                LeftRotate(nodeindex_w);
                                nodeindex_w = node[nodeindex_p].leftchild;
                            }

                            node[nodeindex_w].color = node[nodeindex_p].color;
                            node[nodeindex_p].color = false;
                            if (node[nodeindex_w].leftchild != -1)
                                node[node[nodeindex_w].leftchild].color = false;
                            RightRotate(nodeindex_p);
                            nodeindex_x = root;
                        }
                    }
                }
                // A red x, or the root, absorbs the extra black here; for a missing x there is
                // nothing to colour.
                if (nodeindex_x != -1)
                    node[nodeindex_x].color = false;
            }

            // Nothing references y's slot any more, so the last node moves into it to keep live
            // nodes packed into 0..nodecount-1. Every link pointing at the last slot is redirected
            // to y's slot: its parent's child link, its children's parent links, and root. The old
            // entry at nodecount-1 is still read below to find those links.
            if (nodeindex_y != nodecount - 1)
            {//if the entry which is deleted is not the last node in the list, then the last node is filled into its place
                RBTNodeTriangulate tempnode;
                node[nodecount-1].Copy(out tempnode);
                node[nodeindex_y] = tempnode;

                if (node[nodecount-1].parrent != -1)
                {
                    if (node[node[nodecount-1].parrent].leftchild == nodecount-1)
                        node[node[nodecount-1].parrent].leftchild = nodeindex_y;
                    else
                        node[node[nodecount-1].parrent].rightchild = nodeindex_y;
                }
                if (node[nodecount-1].leftchild != -1)
                    node[node[nodecount-1].leftchild].parrent = nodeindex_y;
                if (node[nodecount-1].rightchild != -1)
                    node[node[nodecount-1].rightchild].parrent = nodeindex_y;

                if (root == nodecount-1)
                    root = nodeindex_y;
            }

            // Drops the now duplicated last slot; when y was itself the last slot, this alone
            // removes it.
            nodecount -= 1;
        }

        /// <summary>
        /// Rotates left at xnode: its right child ynode takes xnode's place under xnode's former
        /// parent, or as root. ynode's left subtree becomes xnode's right subtree, and xnode
        /// becomes ynode's left child. In-order sequence is preserved; xnode must have a right
        /// child.
        /// </summary>
        private void LeftRotate(int xnode)
        {
            int ynode = node[xnode].rightchild;

            node[xnode].rightchild = node[ynode].leftchild;

            if (node[ynode].leftchild != -1)
                node[node[ynode].leftchild].parrent = xnode;

            // ynode is linked upward before xnode's parent link is rewritten, so the checks below
            // still read xnode's original parent.
            node[ynode].parrent = node[xnode].parrent;

            if (node[xnode].parrent == -1)
            {
                root = ynode;
            }
            else
            {
                if (xnode == node[node[xnode].parrent].leftchild)
                    node[node[xnode].parrent].leftchild = ynode;
                else
                    node[node[xnode].parrent].rightchild = ynode;
            }

            node[ynode].leftchild = xnode;
            node[xnode].parrent = ynode;
        }

        /// <summary>
        /// Mirror of LeftRotate: xnode's left child rises into its place and xnode becomes that
        /// node's right child; xnode must have a left child.
        /// </summary>
        private void RightRotate(int xnode)
        {
            int ynode = node[xnode].leftchild;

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
                    node[node[xnode].parrent].leftchild = ynode;
                else
                    node[node[xnode].parrent].rightchild = ynode;
            }
            
            node[ynode].rightchild = xnode;
            node[xnode].parrent = ynode;
        }

        /// <summary>
        /// Descends from startnode comparing vector.x with each edge's x at vector.y, stopping at
        /// the first edge within 1e-6 of the point. Returns that slot, or -1 if the path runs out
        /// or startnode is out of range.
        /// </summary>
        public int GetNodeWithValue(int startnode, Vector2D vector)
        {
            if (startnode < 0 || startnode >= nodecount)
                return -1;

            double edgex = GetXCoordinateOfHeightOnEdge(startnode, vector);

            // With an edge from (0,0) to (4,2) and point (2,1), edgex is 2 and the loop ends at
            // once.
            while (!MyMath.IsZero(vector.x - edgex, 0.000001))
            {
                if (vector.x < edgex)
                    startnode = node[startnode].leftchild;
                else
                    startnode = node[startnode].rightchild;

                if (startnode == -1)
                    break;

                edgex = GetXCoordinateOfHeightOnEdge(startnode, vector);
            }

            return startnode;
        }

        /// <summary>
        /// Finds the nodes on either side of the point at its height, starting at startnode with
        /// 1e-4 tolerance. On a match it reports the match's predecessor and successor. Otherwise
        /// the last node visited is one neighbour and its predecessor or successor the other; both
        /// stay -1 for an out-of-range start.
        /// </summary>
        public void GetNodesWithClosestValues(int startnode, Vector2D vector,
                                              out int lowerindex, out int higherindex)
        {
            lowerindex = -1;
            higherindex = -1;

            if (startnode < 0 || startnode >= nodecount)
                return;

            // Remembers the last real node visited, needed once the descent falls off the tree.
            int oldnode = -1;
            double edgex = GetXCoordinateOfHeightOnEdge(startnode, vector);

            while (!MyMath.IsZero(vector.x - edgex,0.0001))
            {
                oldnode = startnode;

                if (vector.x < edgex)
                    startnode = node[startnode].leftchild;
                else
                    startnode = node[startnode].rightchild;

                if (startnode == -1)
                    break;

                edgex = GetXCoordinateOfHeightOnEdge(startnode, vector);
            }

            // When the descent ended at -1, edgex still holds the last node's value, which failed
            // this test, so the fall-off branch is taken instead.
            if (MyMath.IsZero(vector.x - edgex,0.0001))
            {
                lowerindex = TreePredecessor(startnode);
                higherindex = TreeSuccessor(startnode);
            }
            else if (startnode == -1)
            {
                // Worked example: with root key 1 and right child 3 and a point at 2, the descent
                // goes right to 3 and falls off to its left. That gives higher 3 and, as 3's
                // predecessor, lower 1.
                edgex = GetXCoordinateOfHeightOnEdge(oldnode, vector);
                if (vector.x < edgex)
                {
                    lowerindex = TreePredecessor(oldnode);
                    higherindex = oldnode;
                }
                else
                {
                    lowerindex = oldnode;
                    higherindex = TreeSuccessor(oldnode);
                }
            }
        }

        /// <summary>
        /// Same descent as GetNodesWithClosestValues but always from the root, also returning the
        /// matching node in ontopindex.
        /// </summary>
        private void GetClosestAndOnTopNodes(Vector2D vector,
                             out int lowerindex,
                             out int ontopindex,
                             out int higherindex)
        {
            lowerindex = -1;
            ontopindex = -1;
            higherindex = -1;

            int startnode = root;
            if (startnode < 0 || startnode >= nodecount)
                return;

            int oldnode = -1;
            double edgex = GetXCoordinateOfHeightOnEdge(startnode, vector);

            while (!MyMath.IsZero(vector.x - edgex,0.0001))
            {
                oldnode = startnode;

                if (vector.x < edgex)
                    startnode = node[startnode].leftchild;
                else
                    startnode = node[startnode].rightchild;

                if (startnode == -1)
                    break;

                edgex = GetXCoordinateOfHeightOnEdge(startnode, vector);
            }

            if (MyMath.IsZero(vector.x - edgex,0.0001))
            {
                lowerindex = TreePredecessor(startnode);
                ontopindex = startnode;
                higherindex = TreeSuccessor(startnode);
            }
            else if (startnode == -1)
            {
                // No edge contains the point in this branch and startnode is -1, so ontopindex
                // stays -1.
                ontopindex = startnode;
                edgex = GetXCoordinateOfHeightOnEdge(oldnode, vector);
                if (vector.x < edgex)
                {
                    lowerindex = TreePredecessor(oldnode);
                    higherindex = oldnode;
                }
                else
                {
                    lowerindex = oldnode;
                    higherindex = TreeSuccessor(oldnode);
                }
            }
        }

        /* 
         * Elementary tree functions
         */
        public int TreeMinimum(int startnode)
        {
            // Leftmost node of the subtree, the smallest key; -1 for an out-of-range start.
            if(startnode < 0||
                startnode>= nodecount)
                return -1;

            while (node[startnode].leftchild != -1)
                startnode = node[startnode].leftchild;

            return startnode;
        }
        /// <summary>
        /// Rightmost node of the subtree, the largest key; -1 for an out-of-range start.
        /// </summary>
        public int TreeMaximum(int startnode)
        {
            if (startnode < 0 ||
                startnode >= nodecount)
                return -1;

            while (node[startnode].rightchild != -1)
                startnode = node[startnode].rightchild;

            return startnode;
        }

        /// <summary>
        /// Next node in order: the minimum of the right subtree if there is one, else the first
        /// ancestor reached from a left child. Returns -1 when startnode holds the largest key or
        /// is out of range.
        /// </summary>
        private int TreeSuccessor(int startnode)
        {
            if (startnode < 0 ||
                startnode >= nodecount)
                return -1;

            if (node[startnode].rightchild != -1)
                return TreeMinimum(node[startnode].rightchild);

            int xnode = node[startnode].parrent;

            while (xnode != -1 &&
                   startnode == node[xnode].rightchild)
            {
                startnode = xnode;
                xnode = node[xnode].parrent;
            }
            return xnode;
        }

        /// <summary>
        /// Mirror of TreeSuccessor: the previous node in order, or -1 for the smallest key.
        /// </summary>
        private int TreePredecessor(int startnode)
        {
            if (startnode < 0 ||
                startnode >= nodecount)
                return -1;

            if (node[startnode].leftchild != -1)
                return TreeMaximum(node[startnode].leftchild);

            int xnode = node[startnode].parrent;

            while (xnode != -1 &&
                   startnode == node[xnode].leftchild)
            {
                startnode = xnode;
                xnode = node[xnode].parrent;
            }
            return xnode;
        }

        /// <summary>
        /// Interpolates the edge's x at point.y along the line through v1 and v2, then clamps it to
        /// the edge's x span. Example: for edge (0,0)-(4,2), y = 1 gives 0 + 1/2 * 4 = 2, while y =
        /// 3 gives 6, clamped to 4.
        /// </summary>
        private double GetXCoordinateOfHeightOnEdge(int nodeindex, Vector2D point)
        {
            //finde den richtigen x-wert im Board
            double xvalue = node[nodeindex].v1.x + (point.y-node[nodeindex].v1.y) / (node[nodeindex].v2.y-node[nodeindex].v1.y) * (node[nodeindex].v2.x-node[nodeindex].v1.x);

            // Clamping pins heights outside the edge's y range to an endpoint's x.
            if (xvalue > MyMath.Max(node[nodeindex].v1.x, node[nodeindex].v2.x))
                xvalue = MyMath.Max(node[nodeindex].v1.x, node[nodeindex].v2.x);

            if (xvalue < MyMath.Min(node[nodeindex].v1.x, node[nodeindex].v2.x))
                xvalue = MyMath.Min(node[nodeindex].v1.x, node[nodeindex].v2.x);

            return xvalue;
        }

        /// <summary>
        /// Gives one x per edge that does not depend on a query point. It scans all nodes for the
        /// v2 with the smallest y and the v1 with the largest y, then averages this edge's x at
        /// those two heights. Each call costs O(nodecount) and reads slot 0, so at least one node
        /// must exist.
        /// </summary>
        private double GetXCoordinateOfEdge(int nodeindex)
        {
            //das geht aber aber als naiver versuch
            int i;

            Vector2D max = new Vector2D();
            Vector2D min = new Vector2D();

            //initialize
            max.x = node[0].v2.x;
            max.y = node[0].v2.y;
            //finde höchsten punkt
            for (i = 0; i < nodecount; i++)
                if (node[i].v2.y < max.y)
                {
                    max.x = node[i].v2.x;
                    max.y = node[i].v2.y;
                }

            min.x = node[0].v1.x;
            min.y = node[0].v1.y;
            for (i = 0; i < nodecount; i++)
                if (node[i].v1.y > min.y)
                {
                    min.x = node[i].v1.x;
                    min.y = node[i].v1.y;
                }

            // Average of the two clamped values; for edge (0,0)-(4,2) evaluated at y = 0 and y = 2
            // this is (0 + 4) / 2 = 2.
            return (GetXCoordinateOfHeightOnEdge(nodeindex, max) +
                    GetXCoordinateOfHeightOnEdge(nodeindex, min)) / 2d;
        }

        /// <summary>
        /// Turns a node's two indices into one edge number: consecutive indices give the smaller,
        /// so 3 and 4 give 3, while any other pair gives the larger, so 0 and 7 give 7.
        /// </summary>
        private int GetIndexOfEdge(int nodeindex)
        {
            if (MyMath.AbsoluteValue(
                  node[nodeindex].index1-node[nodeindex].index2) == 1)
                return MyMath.Min(node[nodeindex].index1, node[nodeindex].index2);
            else
                return MyMath.Max(node[nodeindex].index1, node[nodeindex].index2);
        }
    }
}
