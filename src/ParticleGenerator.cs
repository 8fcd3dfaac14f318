/*
 * Spawns and ages a bounded pool of path-animated particles. Each IncreaseTime call first advances
 * every live particle and drops those whose animation time has reached their lifetime. It then
 * advances each spawn alarm clock and builds one particle for every alarm time that clock reports.
 * A new particle takes its items from five generators in turn: a path animation chain, a speed
 * factor, a source transformation, a prototype object and a lifetime. Particle and
 * ParticleLifeTime are parallel lists, always added to, overwritten, cleared and removed from at
 * the same index.
 */
using System;

namespace MyGame
{
	class ParticleGenerator : CopyPrintInterface
	{
		/// <summary>
		/// Upper bound on the pool. Once it is reached, a new particle replaces a randomly chosen
		/// slot instead of being appended.
		/// </summary>
		private int particlemax;
		private ItemGenerator<PGSource> sourcegen;
		private ItemGenerator<PathAnimationChain> pathanimationchaingen;
		private ItemGenerator<Double> speedfactorgen;
		private ItemGenerator<Double> lifetimegen;
		private ItemGenerator<Object3D> protoparticlegen;
		private MyList<AlarmClock> spawningtimelist;
		/// <summary>
		/// ParticleLifeTime[i] belongs to Particle[i] and is compared with that particle's
		/// animation chain time.
		/// </summary>
		MyList<double> particlelifetime;
		private MyList<Object3D> particle;
		
		public int ParticleMax { get { return particlemax; } private set { particlemax = value; } }
		public ItemGenerator<PGSource> SourceGen { get { return sourcegen; } set { sourcegen = value; } }
		public ItemGenerator<PathAnimationChain> PathAnimationChainGen { get { return pathanimationchaingen; } set { pathanimationchaingen = value; } }
		public ItemGenerator<Double> SpeedFactorGen { get { return speedfactorgen; } set { speedfactorgen = value; } }
		public ItemGenerator<Double> LifeTimeGen { get { return lifetimegen; } set { lifetimegen = value; } }
		public ItemGenerator<Object3D> ProtoParticleGen { get { return protoparticlegen; } set { protoparticlegen = value; } }
		public MyList<AlarmClock> SpawningTimeList { get { return spawningtimelist; } set { spawningtimelist = value; } }
		public MyList<double> ParticleLifeTime { get { return particlelifetime; } private set { particlelifetime = value; } }
		public MyList<Object3D> Particle { get { return particle; } private set { particle = value; } }		
		public int ParticleCount { get { return Particle.Count; } }
		
		public ParticleGenerator(int s_particlemax)
		{
			ParticleMax = s_particlemax;
			SourceGen = null;
			PathAnimationChainGen = null;
			SpeedFactorGen = null;
			LifeTimeGen = null;
			ProtoParticleGen = null;
			SpawningTimeList = null;
			Particle = new MyList<Object3D>();
			ParticleLifeTime = new MyList<double>();
		}
		
		public ParticleGenerator(int s_particlemax,
								 ItemGenerator<PGSource> s_sourcegen,
								 ItemGenerator<PathAnimationChain> s_pathanimationchaingen,
								 ItemGenerator<Double> s_speedfactorgen,
								 ItemGenerator<Double> s_lifetimegen,
								 ItemGenerator<Object3D> s_protoparticlegen,
								 MyList<AlarmClock> s_spawingtime)
		{
			ParticleMax = s_particlemax;
			SourceGen = s_sourcegen;
			PathAnimationChainGen = s_pathanimationchaingen;
			SpeedFactorGen = s_speedfactorgen;
			LifeTimeGen = s_lifetimegen;
			ProtoParticleGen = s_protoparticlegen;
			SpawningTimeList = s_spawingtime;
			Particle = new MyList<Object3D>();
			ParticleLifeTime = new MyList<double>();
		}
		
		/// <summary>
		/// Every generator and the spawn clock list are duplicated through their Copy, so all six
		/// must be non-null on the source. Each live particle is copied together with its lifetime,
		/// at the same index.
		/// </summary>
		public ParticleGenerator(ParticleGenerator s_particlegenerator)
		{
			ParticleMax = s_particlegenerator.ParticleMax;
			int i;
			Object3D o3Dcopy;
			
			ItemGenerator<PGSource> sourcegencopy;
			s_particlegenerator.SourceGen.Copy(out sourcegencopy);
			SourceGen = sourcegencopy;
			
			ItemGenerator<PathAnimationChain> pacgencopy;
			s_particlegenerator.PathAnimationChainGen.Copy(out pacgencopy);
			PathAnimationChainGen = pacgencopy;
			
			ItemGenerator<Double> speedfactorgencopy;
			s_particlegenerator.SpeedFactorGen.Copy(out speedfactorgencopy);
			SpeedFactorGen = speedfactorgencopy;
			
			ItemGenerator<Double> lifetimegencopy;
			s_particlegenerator.LifeTimeGen.Copy(out lifetimegencopy);
			LifeTimeGen = lifetimegencopy;
			
			ItemGenerator<Object3D> protoparticlegencopy;
			s_particlegenerator.ProtoParticleGen.Copy(out protoparticlegencopy);
			ProtoParticleGen = protoparticlegencopy;
			
			MyList<AlarmClock> list;
			s_particlegenerator.SpawningTimeList.Copy(out list);
			SpawningTimeList = list;
			
			Particle = new MyList<Object3D>();
			ParticleLifeTime = new MyList<double>();
			
			for(i = 0;i < s_particlegenerator.ParticleCount;i++)
			{
				ParticleLifeTime.Add(s_particlegenerator.ParticleLifeTime[i]);
				s_particlegenerator.Particle[i].Copy(out o3Dcopy);
				Particle.Add(o3Dcopy);					
			}			
		}

		public virtual void Copy(out object copy)
		{
			copy = new ParticleGenerator(this);
		}

		public virtual void Copy(out ParticleGenerator copy)
		{
			copy = new ParticleGenerator(this);
		}
		
		/// <summary>
		/// Rewinds each generator, sets every spawn clock's time back to 0 and empties the pool, so
		/// the next step starts as if nothing had spawned.
		/// </summary>
		public void Reset()
		{
			SourceGen.Reset();
			PathAnimationChainGen.Reset();
			SpeedFactorGen.Reset();
			LifeTimeGen.Reset();
			ProtoParticleGen.Reset();
			
			for(int i = 0;i < SpawningTimeList.Count;i++)
				SpawningTimeList[i].Time = 0.0;
			
			Particle.Clear();
			ParticleLifeTime.Clear();
		}
		
		public void IncreaseTime(double dt)
		{
			IncreaseTime(dt,null);
		}
		
		/// <summary>
		/// When particlegen_owner has a path animation chain, new particles are placed relative to
		/// the owner's transformation at their spawn moment. Otherwise they are placed relative to
		/// the identity.
		/// </summary>
		public void IncreaseTime(double dt, Object3DPAParticleGenerator particlegen_owner)
		{
			int i;
			
			// Particles are created as Object3DPathAnimated during spawning, which the casts below
			// rely on. After OverwriteWithLast, i is decremented so that slot i is visited again
			// with whatever element now occupies it.
			for(i = 0;i < ParticleCount;i++)
			{
				((Object3DPathAnimated)Particle[i]).pathAnimationChain.IncreaseTime(dt);
				
				if(((Object3DPathAnimated)Particle[i]).pathAnimationChain.Time >= ParticleLifeTime[i])
				{
					Particle.OverwriteWithLast(i);
					ParticleLifeTime.OverwriteWithLast(i);
					i--;
				}
			}
			
			// One buffer is reused for the alarm times of every clock. It is cleared per clock so
			// that the times of one clock don't carry over to the next.
			MyList<double> times = new MyList<double>(5);
			PathAnimationChain pac;
			int j;
			int k;
			int u;
			int rand;
			
			double factor;
			double pafac;
			Matrix4D mtrans;
			Matrix4D pmtrans;
			ConstantTransformation ctrans;
			PathAnimationChain pac_copy;
			Object3D o3d;
			MyList<PathAnimationInfo> palist;
			PathAnimationInfo pa;
			PolygonFunction speedfun;
			ItemGenerator<PathAnimationInfo> pag;
			
			for(j = 0;j < SpawningTimeList.Count;j++)
			{
				times.Clear();
				SpawningTimeList[j].IncreaseTime(dt);
				SpawningTimeList[j].GetAlarms(times);
				
				for(k = 0;k < times.Count;k++)
				{
					// The template chain is set back to time 0 after being copied, so later spawns
					// from the same template start from its beginning. The copy's time is clock
					// time minus alarm time, so a particle spawned mid-step is already aged by the
					// rest of the step. For example, clock 1.00 and alarm 0.96 give a start time
					// of 0.04.
					pac = PathAnimationChainGen.CurrentItemAndContinue;
					pac.Time = times[k];
					pac.Copy(out pac_copy);
					pac.Time = 0.0;
					pac_copy.Time = SpawningTimeList[j].Time - times[k];
					
					// One speed factor per particle multiplies every path animation's TimeFactor
					// in the copied chain. For example, factor 2 and TimeFactor 0.5 give 1.0.
					factor = SpeedFactorGen.CurrentItemAndContinue.Dbl;
					for(i = 0;i < pac_copy.SlotCount;i++)
					{
						for(u = 0;u < pac_copy.GetNumberOfPathAnimationsAtSlot(i);u++)
						{
							pafac = pac_copy.GetPathAnimationInfo(i,u).TimeFactor;
							pac_copy.GetPathAnimationInfo(i,u).TimeFactor = factor*pafac;
						}
					}
					
					
					if(particlegen_owner != null && particlegen_owner.pathAnimationChain != null)
						pmtrans = particlegen_owner.pathAnimationChain.GetTransformationMatrixAtTime(times[k]);
					else
						pmtrans = Matrix4D.GetIdentity();
					
					// The spawn placement is the owner transformation at the alarm time combined
					// with the next source transformation. It is frozen into a
					// ConstantTransformation so the particle doesn't follow later owner movement.
					mtrans = MyMath.MultiplyMM(pmtrans,SourceGen.CurrentItemAndContinue.SourceTransformation);
					ctrans = new ConstantTransformation(mtrans);
					
					// The frozen placement becomes a one-item path animation with the speed
					// function from GetSpeedFunctionSingleton (argument 0.0). It is wrapped in a
					// generator indexed with SetIndexArrayOneOnOne and an ISMLoop, then appended
					// to the copied chain. The chain's indices are reinitialised afterwards so the
					// new entry is taken into account.
					SpeedFunctionCreationAssistent.GetSpeedFunctionSingleton(out speedfun,0.0);
					
					pa = new PathAnimationInfo();
					pa.pathAnimation = new PathAnimation(ctrans,speedfun);
					
					palist = new MyList<PathAnimationInfo>();
					palist.Add(pa);

					pag = new ItemGenerator<PathAnimationInfo>(palist,null);
					pag.SetIndexArrayOneOnOne(new ISMLoop());
					
					pac_copy.PAInfoGeneratorList.Add(pag);
					pac_copy.ReinitialiseCurrentPAIndexAndNextPAIndex();
					
					o3d = new Object3DPathAnimated(ProtoParticleGen.CurrentItemAndContinue,pac_copy);
					
					// A lifetime is drawn in both branches, so each spawn advances LifeTimeGen
					// exactly once. MyMath.GetRandomInteger is called with bounds 0 and
					// ParticleMax-1.
					if(Particle.Count < ParticleMax)
					{
						Particle.Add(o3d);
						ParticleLifeTime.Add(LifeTimeGen.CurrentItemAndContinue.Dbl);
					}
					else
					{
						rand = MyMath.GetRandomInteger(0,ParticleMax-1);
						Particle[rand] = o3d;
						ParticleLifeTime[rand] = LifeTimeGen.CurrentItemAndContinue.Dbl;
					}
				}
			}
		}
		
		/// <summary>
		/// This and the Add methods below create their generator or list on first use. They hand
		/// back the result of the underlying add call.
		/// </summary>
		public int AddPGSource(PGSource s_pgsource)
		{
			if(SourceGen == null)
				SourceGen = new ItemGenerator<PGSource>();
			
			return SourceGen.AssistentAddItem(s_pgsource);
		}
						
		public int AddPAC(PathAnimationChain s_pac)
		{
			if(PathAnimationChainGen == null)
				PathAnimationChainGen = new ItemGenerator<PathAnimationChain>();				
			
			return PathAnimationChainGen.AssistentAddItem(s_pac);
		}
		
		public int AddSpeedFactor(Double s_speedfactor)
		{
			if(SpeedFactorGen == null)
				SpeedFactorGen = new ItemGenerator<Double>();
			
			return SpeedFactorGen.AssistentAddItem(s_speedfactor);
		}
		
		public int AddLifeTime(Double s_lifetime)
		{
			if(LifeTimeGen == null)
				LifeTimeGen = new ItemGenerator<Double>();
			
			return LifeTimeGen.AssistentAddItem(s_lifetime);
		}
		
		public int AddProtoParticle(Object3D s_protoparticle)
		{
			if(ProtoParticleGen == null)
				ProtoParticleGen = new ItemGenerator<Object3D>();
			
			return ProtoParticleGen.AssistentAddItem(s_protoparticle);
		}
		
		public int AddSpawningTime(AlarmClock s_spawningtime)
		{
			if(SpawningTimeList == null)
				SpawningTimeList = new MyList<AlarmClock>();
			
			return SpawningTimeList.Add(s_spawningtime);
		}
		
		/// <summary>
		/// Every generator and list is printed directly, so all of them must be set before calling
		/// this.
		/// </summary>
		public virtual void Print()
		{
			Misc.LogOutput("ParticleGenerator:\r\n");
			Misc.LogOutput(String.Format("ParticleMax = {0}, ParticleCount = {1}\r\n",ParticleMax,ParticleCount));
			Misc.LogOutput("SourceGen:\r\n");
			SourceGen.Print();
			Misc.LogOutput("PathAnimationChainGen:\r\n");
			PathAnimationChainGen.Print();
			Misc.LogOutput("SpeedFactorGen:\r\n");
			SpeedFactorGen.Print();
			Misc.LogOutput("LifeTimeGen:\r\n");
			LifeTimeGen.Print();
			Misc.LogOutput("ProtoParticleGen:\r\n");
			ProtoParticleGen.Print();
			Misc.LogOutput("SpawningTimeList:\r\n");
			SpawningTimeList.Print();
			Misc.LogOutput("ParticleLifeTime:\r\n");
			ParticleLifeTime.Print();
			Misc.LogOutput("Particle:\r\n");
			Particle.Print();
		}

	}
	
}
