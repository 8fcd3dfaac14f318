/*
 * Builds a TranslationPath from the current state of each path animation chain. For every chain,
 * the matching TInitializer is copied. The copy's point is moved to the chain's current
 * translation. Its direction is also turned by the chain's transformation when relative direction
 * is enabled for that chain. The prepared initializers, the modulo type and the angle precision go
 * to the TranslationPath constructor unchanged.
 */
namespace MyGame
{
	class TranslationPathGeneratorPAC : TransformationPathGeneratorPAC
	{
		
		public TranslationPathGeneratorPAC(MyList<PathAnimationChain> s_pathanimationchain,
										   MyList<TInitializer> s_tinitializer,
										   MyList<bool> s_userelativedirection,
										   MyList<bool> s_isignored): base(s_pathanimationchain,s_tinitializer,s_userelativedirection,s_isignored)
		{ 
			
		}
		
		public TranslationPathGeneratorPAC(TranslationPathGeneratorPAC tpgenpac): base(tpgenpac)
		{}
		
		public override void Copy(out object copy)
		{
			copy = new TranslationPathGeneratorPAC(this);
		}
		
		public override void Copy(out TransformationPathGenerator copy)
		{
			copy = new TranslationPathGeneratorPAC(this);
		}
		
		public override void Copy(out TransformationPathGeneratorPAC copy)
		{
			copy = new TranslationPathGeneratorPAC(this);
		}
		
		public virtual void Copy(out TranslationPathGeneratorPAC copy)
		{
			copy = new TranslationPathGeneratorPAC(this);
		}
		
		public override void GetNewTransformationPath(out TransformationPath s_transformationpath,OrderedPolygon3D.ModuloType modulotype,double pathangleprecision)
		{
			int i;
			Vector3D directionrot;
			Matrix4D pacmtrans;
			MyList<TInitializer> tinitializer_copy = new MyList<TInitializer>();
			TInitializer tinit_copy;
			
			// All initializers are copied before any is changed, and the path is built only from
			// these copies. Chain i, initializer i and UseRelativeDirection(i) are matched by
			// index, so the lists must line up.
			for(i = 0;i < ChainCount;i++)
			{
				GetTInitializer(i).Copy(out tinit_copy);
				tinitializer_copy.Add(tinit_copy);
			}
			
			for(i = 0;i < ChainCount;i++)
			{	
				pacmtrans = GetPathAnimationChain(i).TransformationMatrix;
				// The chain's current translation replaces whatever point the initializer held.
				tinitializer_copy[i].Point = pacmtrans.Translation;
				
				if(UseRelativeDirection(i))
				{
					directionrot = new Vector3D(tinitializer_copy[i].Direction);
					// TransformWZero treats the direction as a w = 0 vector, so the chain's
					// translation does not shift it. Only the rest of the matrix turns it.
					directionrot.TransformWZero(pacmtrans);
					tinitializer_copy[i].Direction = new Vector3D(directionrot);
				}
				
			}
			
			s_transformationpath = new TranslationPath(tinitializer_copy,modulotype,pathangleprecision);
		}

		public override void Print()
		{
			Misc.LogOutput("TranslationPathGeneratorPAC:\r\n");
			base.Print();
		}
	}

}
