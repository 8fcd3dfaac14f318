namespace MyGame
{
	/// <summary>
	/// Node of a red-black tree whose links are int indices, not references, so copies keep the
	/// same links.
	/// </summary>
	internal class RBTNode : CopyPrintInterface
	{
		/// <summary>
		/// Property color.
		/// </summary>
		public bool color
		{
			set { __color = value; }
			get { return (__color); }
		} private bool __color;
		/// <summary>
		/// Property key.
		/// </summary>
		public double key
		{
			set { __key = value; }
			get { return (__key); }
		} private double __key;
		/// <summary>
		/// Property parrent.
		/// </summary>
		public int parrent
		{
			set { __parrent = value; }
			get { return (__parrent); }
		} private int __parrent;
		/// <summary>
		/// Property leftchild.
		/// </summary>
		public int leftchild
		{
			set { __leftchild = value; }
			get { return (__leftchild); }
		} private int __leftchild;
		/// <summary>
		/// Property rightchild.
		/// </summary>
		public int rightchild
		{
			set { __rightchild = value; }
			get { return (__rightchild); }
		} private int __rightchild;
		/// <summary>
		/// RBTNode
		/// </summary>
		public RBTNode()
		{
			// Marks the node as unlinked: -1 stands for no parent and no child, and the key is
			// also -1.0.
			color = false;
			key = -1.0;
			parrent = -1;
			leftchild = -1;
			rightchild = -1;
		}

		/// <summary>
		/// RBTNode
		/// </summary>
		/// <param name="s_key"></param>
		public RBTNode(double s_key)
		{
			color = false;
			key = s_key;
			parrent = -1;
			leftchild = -1;
			rightchild = -1;
		}

		/// <summary>
		/// RBTNode
		/// </summary>
		/// <param name="s_rbtnode"></param>
		public RBTNode(RBTNode s_rbtnode)
		{
			color = s_rbtnode.color;
			key = s_rbtnode.key;
			parrent = s_rbtnode.parrent;
			leftchild = s_rbtnode.leftchild;
			rightchild = s_rbtnode.rightchild;
		}

		/// <summary>
		/// Copy out s_object as object.
		/// </summary>
		/// <param name="s_object"></param>
		public virtual void Copy(out object s_object)
		{
			s_object = new RBTNode(this);
		}

		/// <summary>
		/// Copy out s_object, when called from RBTNode instance.
		/// </summary>
		/// <param name="s_object"></param>
		public virtual void Copy(out RBTNode s_object)
		{
			s_object = new RBTNode(this);
		}


		public virtual void Print()
		{
			Misc.LogOutput("RBTNode:\r\n");
			Misc.LogOutput(string.Format(
				"color = {0}, " +
				"key = {1}, " +
				"parrent = {2}, " +
				"leftchild = {3}, " +
				"rightchild = {4}" +
				"\r\n",
				color,
				key,
				parrent,
				leftchild,
				rightchild
				));

		}
	}
	/// <summary>
	/// Node that also stores two neighbour indices, both -1 when unset.
	/// </summary>
	internal class RBTNodeConstrainedDelauney : RBTNode
	{
		public int neighbour1;
		public int neighbour2;

		/// <summary>
		/// RBTNodeConstrainedDelauney
		/// </summary>
		public RBTNodeConstrainedDelauney()
		{
			neighbour1 = neighbour2 = -1;
		}

		/// <summary>
		/// RBTNodeConstrainedDelauney
		/// </summary>
		/// <param name="s_key"></param>
		public RBTNodeConstrainedDelauney(double s_key): base(s_key)
		{
			neighbour1 = neighbour2 = -1;
		}

		/// <summary>
		/// RBTNodeConstrainedDelauney
		/// </summary>
		/// <param name="s_rbtnode"></param>
		public RBTNodeConstrainedDelauney(RBTNodeConstrainedDelauney s_rbtnode): base(s_rbtnode)
		{
			neighbour1 = s_rbtnode.neighbour1;
			neighbour2 = s_rbtnode.neighbour2;
		}

		/// <summary>
		/// Copy out s_object, when called from greatgrandbase reference.
		/// </summary>
		/// <param name="s_object"></param>
		public override void Copy(out object s_object)
		{
			s_object = new RBTNodeConstrainedDelauney(this);
		}

		/// <summary>
		/// Copy out s_object, when called from grandbase reference.
		/// </summary>
		/// <param name="s_object"></param>
		public override void Copy(out RBTNode s_object)
		{
			s_object = new RBTNodeConstrainedDelauney(this);
		}

		/// <summary>
		/// Copy out s_object, when called from RBTNodeConstrainedDelauney instance.
		/// </summary>
		/// <param name="s_object"></param>
		public virtual void Copy(out RBTNodeConstrainedDelauney s_object)
		{
			s_object = new RBTNodeConstrainedDelauney(this);
		}

		/// <summary>
		/// Logs its own header, then the base fields, then the two neighbours.
		/// </summary>
		public override void Print()
		{
			Misc.LogOutput("RBTNodeConstrainedDelauney:\r\n");
			base.Print();
			Misc.LogOutput(string.Format(
				"neighbour1 = {0}, neighbour2 = {1}\r\n",
				neighbour1, neighbour2
				));
		}
	}
}
