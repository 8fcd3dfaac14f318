using System;

namespace MyGame {
    /// <summary>
    /// Circular doubly linked list kept in a fixed array. Slot 0 is a sentinel root that is never
    /// deleted, and the live nodes always sit in slots 1 to nodecount-1 with no gaps.
    /// </summary>
    class DoublyLinkedListSweepLine {
        private int nodemax;
        private int nodecount;
        private int root;
        private MyArray<SweepLineNode> node;

        //nodemax has to be >= the number nodes that will ever be INSERTED as the number
        //is NEVER! reduced on deleting. DeleteFromRoot can be used to increase free space for
        //more nodes, though.
        public DoublyLinkedListSweepLine(int max) {
            // One extra slot is reserved for the sentinel, so max real nodes fit. For example, max
            // 4 gives slots 0 to 4.
            nodemax = max+1;
            nodecount = 1;
            root = 0;
            node = new MyArray<SweepLineNode>(max+1);
            // The sentinel points to itself both ways, so an empty list is a one-node ring and the
            // splice code needs no null checks.
            node[0] = new SweepLineNode();
            node[0].next = 0;
            node[0].previous = 0;
        }
        
        public void Print() {
            int index;
            
            index = root;
            do {
                Misc.LogOutput(String.Format("node {0}: {1}, {2}, {3}, prev = {4}, next = {5}\n",
                    index, node[index].vindex, node[index].onleft, node[index].onright, 
                    node[index].previous, node[index].next));
                index = node[index].next;
            }
            while(index != root);            
        }
        
        /// <summary>
        /// Walks the ring once, checks both link directions, and checks that the highest slot
        /// reached equals nodecount-1. That last check proves the slots are compact. Any failure
        /// ends the program.
        /// </summary>
        public bool CheckCorrectness() {
            int index, highest = 0;
            
            index = root;
            do {
                if(node[node[index].next].previous != index) {
                    Misc.LogOutput("Fatal Error: Double Linked List: node[node[index].next].previous != index\n");
                    Misc.Exit();
                }
                    
                if(node[node[index].previous].next != index) {
                    Misc.LogOutput("Fatal Error: Double Linked List: node[node[index].previous].next != index\n");
                    Misc.Exit();
                }
                    
                index = node[index].next;
                if(index > highest) highest = index;
            }
            while(index != root);            
            
            if(highest != nodecount-1) {
                Misc.LogOutput("Fatal Error: Double Linked List: highest != nodecount - 1\n");
                Misc.Exit();
            }
            
            return true;
        }

        //NEVER EXPECT vindex TO BE THE OPPOSITE OF THE ROOT
        public void Insert(int vindex, bool onleft, bool onright) {
            if(nodecount == nodemax) {
                Misc.LogOutput("Fatal Error: Insert is full\n");
                Misc.Exit();
            } 
            
            node[nodecount] = new SweepLineNode();
                
            node[nodecount].vindex = vindex;
            node[nodecount].onleft = onleft;
            node[nodecount].onright = onright;
            
            //insert node[nodecount] BEFORE root
            node[nodecount].previous = node[root].previous;
            node[nodecount].next = root;
            node[node[root].previous].next = nodecount;
            node[root].previous = nodecount;
            
            nodecount++;    
        }
        
        /// <summary>
        /// Removes only the first node whose vindex matches. If nothing matches, the list is left
        /// unchanged; the sentinel (reached only in an empty list) never matches.
        /// </summary>
        public void Delete(int vindex) {
            int index;
            
            index = root;
            do {
                index = node[index].next;
                if(index != root && node[index].vindex == vindex) {
                    node[node[index].previous].next = node[index].next;
                    node[node[index].next].previous = node[index].previous;
                    
                    //if the deleted node is below nodecount, put nodecount - 1 in its place
                    if(index != nodecount-1) {
                        node[index].next = node[nodecount-1].next;
                        node[index].previous = node[nodecount-1].previous;
                        // The moved node's neighbours are updated after the unlink above. If the
                        // top node was adjacent to the deleted one, its links already skip the
                        // freed slot.
                        node[node[nodecount-1].previous].next = index;
                        node[node[nodecount-1].next].previous = index;

                        node[index].vindex = node[nodecount-1].vindex;
                        node[index].onleft = node[nodecount-1].onleft;
                        node[index].onright = node[nodecount-1].onright;
                    }
                    nodecount--;
                    break;
                }
            }
            while(node[index].next != root);
        }
        
        /// <summary>
        /// Removes the node that GetNodeFromRoot(steps) returns. Calling it on an empty list does
        /// nothing.
        /// </summary>
        public void DeleteFromRoot(int steps) {
            int index;
            
            if(nodecount == 1) return;
            
            index = GetNodeFromRoot(steps);
            
            node[node[index].previous].next = node[index].next;
            node[node[index].next].previous = node[index].previous;
            
            //if the deleted node is below nodecount, put nodecount - 1 in its place
            if(index != nodecount-1) {
                node[index].next = node[nodecount-1].next;
                node[index].previous = node[nodecount-1].previous;
                node[node[nodecount-1].previous].next = index;
                node[node[nodecount-1].next].previous = index;

                node[index].vindex = node[nodecount-1].vindex;
                node[index].onleft = node[nodecount-1].onleft;
                node[index].onright = node[nodecount-1].onright;
            }
            
            //root will never point to index as that is never deleted, so no need to check for root
            
            nodecount--;
        }
        
        //the first node (CCW to right) is root.next
        //the second node is root.next.next
        //and so on and so forth
        
        public int GetNumberOfNodes() {
            return nodecount - 1;
        }

        /// <summary>
        /// An empty list returns -1 here and false from the other getters, and the setters do
        /// nothing. This keeps them from indexing with GetNodeFromRoot's -1.
        /// </summary>
        public int GetVIndexFromRoot(int steps) {
            if(nodecount == 1) return -1;
            else return node[GetNodeFromRoot(steps)].vindex;
        }
        
        public bool GetOnLeftFromRoot(int steps) {
            if(nodecount == 1) return false;
            else return node[GetNodeFromRoot(steps)].onleft;
        }
        
        public bool GetOnRightFromRoot(int steps) {
            if(nodecount == 1) return false;
            else return node[GetNodeFromRoot(steps)].onright;
        }
        
        public void SetOnLeftFromRoot(int steps, bool value) {
            if(nodecount == 1) return;
            else node[GetNodeFromRoot(steps)].onleft = value;
        }
        
        public void SetOnRightFromRoot(int steps, bool value) {
            if(nodecount == 1) return;
            else node[GetNodeFromRoot(steps)].onright = value;
        }
        
        //if steps == 0 search for root.next, 1 for root.next.next...and -1 for root.previous...
        public int GetNodeFromRoot(int steps) {
            int index, count;
            
            // Callers must check for the -1 returned on an empty list before indexing with it.
            if(nodecount == 1) return -1;
            
            if(steps >= 0) {
                for(index = root, index = node[index].next, count = 0; count < steps; 
                    count++, index = node[index].next, 
                    index = (index == root ? node[index].next : index)) ;
            }
            else {
                for(index = root, index = node[index].next, count = 0; count < -steps; 
                    count++, index = node[index].previous, 
                    index = (index == root ? node[index].previous : index)) ;                
            }    
            
            return index;
        }
    }
}
