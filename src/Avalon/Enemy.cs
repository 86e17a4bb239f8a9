/*
 * Base enemy built on GameObjectBase. It holds the spawn-invincibility, scoring and skinning
 * fields that subclasses share, and builds the world matrix scAndTrans from scale, orientAngle and
 * position. Its own Update counts down invincibility and turns to face the player, Draw renders
 * the model with BasicEffect, and triggerCollision scores the kill and removes the enemy from
 * EnemyManager.enemyList. Both constructors call the virtual initialise(), which runs a subclass's
 * override when there is one.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
	public class Enemy : GameObjectBase
	{
		public string meshName;
		public string name;
		public ENEMY_GROUP myGroup;
		public bool isDead;
		public float collisionDmg;
		public bool shouldCollideWithOtherEnemy;
		public float enemySpawnInvincibilityTime;
		public bool enemySpawnInvincible = true;
		public float enemySpawnScale = 1.5f;
		public float enemySpawnSquashStretchTime = 1.5f;
		public float enemySpawnSquashStretchCurrtime;
		public bool enemySpawnSquashStretchOn = true;
		public int gridRow;
		public int gridCol;
		public int multiplierChainsAmt;
		public int scoreAmt;
		public bool meInGame;
		public Matrix[] transforms;
		public Matrix[] myBones;
		public Matrix[] myTranslation;
		public float cosTheta;
		public float transAmtHalf = 30.0f;
		public float transAmtFull = 30.0f;
		public float transAmt = 30.0f;
		public float tempScale = 1.0f;
		public Cue cue;

		public float grad = 1.0f;
		public Vector2 orient = new Vector2();



		public Enemy(Game game)
			: base(game)
		{
			enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
			initialise();
		}

		/// <summary>
		/// meshName and name are assigned after initialise() because this class's initialise clears
		/// them to empty strings; LoadContent needs meshName set first.
		/// </summary>
		public Enemy(Game game, string mName, string n)
			: base(game)
		{
			enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
			initialise();
			meshName = mName;
			name = n;
			gridCol = -1;
			gridRow = -1;
			multiplierChainsAmt = 1;
			scoreAmt = 5;
		}
		~Enemy() { }


		public override void initialise()
		{
			meshName = "";
			name = "";
			isDead = false;
			scale = Matrix.CreateScale(1000.0f, 1000.0f, 1000.0f);
			shouldCollideWithOtherEnemy = true;
			updateMatrix();
			base.Initialize();
		}

		public void LoadContent()
		{
			mesh = Game.Content.Load<Model>(meshName);
		}

		/// <summary>
		/// XNA multiplies row vectors from the left, so the model is scaled, then turned about Y,
		/// then moved to position. Call this after changing any of the three, because Draw reads
		/// only scAndTrans.
		/// </summary>
		public void updateMatrix()
		{
			scAndTrans = scale * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
		}

		public void createExplosion(bool weakness)
		{
			// NORMAL ENEMIES
			if (weakness)
			{
				// Each explosion emits 50 particles 1000 units above position; a weakness kill
				// also emits 50 extra particles scattered on a 150-unit circle.
				for (int i = 0; i < 50; ++i)
				{
					EnemyManager.enWeakDeadExplosionParticles.AddParticle(position + new Vector3(0.0f, 1000.0f, 0.0f), Vector3.Zero);

                    Vector3 vel = Vector3.Zero;
                    EnemyManager.enWeaknessDeadExplosionExtraParticles.AddParticle(position + new Vector3(-100.0f, 1300.0f, 0.0f) + Game1.pc.RandomPointOnCircle(150.0f, true), vel);
                }
			}
			else
			{
				for (int i = 0; i < 50; ++i)
				{
					EnemyManager.enNormalDeadExplosionParticles.AddParticle(position + new Vector3(0.0f, 1000.0f, 0.0f), Vector3.Zero);
				}
			}
		}

		
		public override void Draw(GameTime gameTime, Matrix camWorld)
		{
			Game1.device.BlendState = BlendState.AlphaBlend;

			// Absolute bone transforms are copied into a new array on every call.
			Matrix[] transforms = new Matrix[mesh.Bones.Count];
			mesh.CopyAbsoluteBoneTransformsTo(transforms);

			foreach (ModelMesh mesh in mesh.Meshes)
			{
				foreach (BasicEffect effect in mesh.Effects)
				{
					effect.EnableDefaultLighting();
					effect.PreferPerPixelLighting = true;

					effect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
					effect.View = Game1.cam.view;
					effect.Projection = Game1.cam.proj;
				}

				mesh.Draw();
			}
		}

		public override void Update(GameTime gameTime)
		{
			// (Enemy) invincibility protocol starts
			if (enemySpawnInvincible)
			{
				if (enemySpawnInvincibilityTime < 0.0f)
					enemySpawnInvincible = false;
				else
					enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

				// enemy's invincibility protocol ends
			}
			else if (!isDead)
			{
				//velocity towards character
				Vector3 direction = Game1.pc.position - position;
				Vector2 orient = new Vector2(direction.X, direction.Z);

				// Within 0.05 units the enemy is placed on the player.
				if (direction.Length() < 0.05f)
				{
					position = Game1.pc.position;
				}
				else
				{
					direction.Normalize();
				}

				// Skipped when the player is straight above or below, since a zero vector cannot
				// be normalised. Otherwise the angle is measured from -Z and mirrored past pi when
				// orient.X is positive.
				if (orient != Vector2.Zero)
				{
					orient.Normalize();
					float numer = Vector2.Dot(orient, -1.0f * Vector2.UnitY);
					orientAngle = (float)Math.Acos(numer);
					if (orient.X > 0)
						orientAngle = (float)(Math.PI * 2.0 - orientAngle);
				}
				
				updateMatrix();
			}

			base.Update(gameTime);
		}

		/// <summary>
		/// Ignored while invincible or dead; unlike Doubt, this base version does not check attack
		/// mode. Only a kill by the player's side (playerHit false) scores and drops items.
		/// </summary>
		public virtual void triggerCollision(bool playerHit, bool weakness, int killedByWhat) // killByWhat -> what enemy killed by in the game
		{
			if (!enemySpawnInvincible)
			{
				if (!isDead)
				{
					bool dropHeart = false;
					if (!playerHit)
					{
						dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmt, position);
						Game1.pc.updateScore((scoreAmt + Game1.comboMgr.GetCurrentComboScore()), weakness);
					}

					if (!playerHit)
						dropItem(position, dropHeart);

					isDead = true;

					Game1.pc.killCounter++;
					Game1.enemyMgr.inGameEnemiesCount--;

					EnemyManager.enemyList.Remove(this);
				}
			}
		}

		public virtual void dropItem(Vector3 pos, bool dropHeart)
		{
			// Items drop only in attack mode. killCounter resets once it reaches
			// chanceToDropResource, and a mana crystal is added only when dropHeart is false.
			if (Game1.pc.inAttackMode)
			{
				if (Game1.pc.killCounter >= Game1.gResourceMgr.chanceToDropResource)
				{
					Game1.pc.killCounter = 0;
				}

				if (!dropHeart)
				    Game1.gResourceMgr.addOneManaCrystal(pos);
			}
		}
	}
}
