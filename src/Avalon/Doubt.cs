/*
 * Doubt is an enemy that appears at a random spot in the level. While spawn-invincible it pulses
 * in size and stays translucent. After that it glides toward the player only while
 * Game1.pc.inAttackMode is set, swapping its animation between "Floating" and "BindPose" as that
 * flag changes. Update advances the spawn timers and movement and rebuilds scAndTrans, and Draw
 * reads those timers to pick the spawn scale and alpha. triggerCollision resolves a hit only in
 * attack mode, then applies score or damage, updates statistics and removes the enemy from
 * EnemyManager.enemyList.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Avalon
{
	public class Doubt : Enemy
	{
		/// <summary>
		/// Spawn coordinates on the ground plane; the Y value becomes the world Z of position,
		/// while the world height is fixed at 50.
		/// </summary>
		public float positionIndexX;
		public float positionIndexY;

		/// <summary>
		/// Subtracted from the player's currHealth when this enemy strikes the player;
		/// collisionDmgDoubt2 is subtracted from reducedMaxHealth in the same hit.
		/// </summary>
		public int collisionDmgDoubt;
		public int collisionDmgDoubt2;
		/// <summary>
		/// Kill rewards from the game constants: the chain amount passed to updateMultiplier, and
		/// the base score that the current combo score is added to.
		/// </summary>
		public int multiplierChainsAmtDoubt;
		public int scoreAmtDoubt;

		/// <summary>
		/// Uniform scale for the static-mesh world matrix; the animated path ignores it and uses
		/// doubtAnimScale once the spawn pulse ends.
		/// </summary>
		public float doubtScale = 1500.0f;
		public float doubtAnimScale = 1.2f;

		/// <summary>
		/// Enemy's constructor already calls initialise(), which dispatches to this class's
		/// override, so the explicit call below draws the random spawn point a second time and that
		/// draw is the one kept.
		/// </summary>
		public Doubt(Game game)
			: base(game)
		{
			transAmtHalf = Game1.currGameConstantsSetting.TransAmtDoubt * 0.5f;
			transAmtFull = Game1.currGameConstantsSetting.TransAmtDoubt;
			transAmt = Game1.currGameConstantsSetting.TransAmtDoubt;

			collisionDmgDoubt = Game1.currGameConstantsSetting.CollisionDmgDoubt;
			collisionDmgDoubt2 = Game1.currGameConstantsSetting.CollisionDmgDoubt2;
			multiplierChainsAmtDoubt = Game1.currGameConstantsSetting.MultiplierChainsAmtDoubt;
			scoreAmtDoubt = Game1.currGameConstantsSetting.ScoreAmtDoubt;

			initialise();
			myGroup = ENEMY_GROUP.DOUBT;
		}

		public Doubt(Game game, string eName)
			: base(game)
		{
			transAmtHalf = Game1.currGameConstantsSetting.TransAmtDoubt * 0.5f;
			transAmtFull = Game1.currGameConstantsSetting.TransAmtDoubt;
			transAmt = Game1.currGameConstantsSetting.TransAmtDoubt;

			collisionDmgDoubt = Game1.currGameConstantsSetting.CollisionDmgDoubt;
			collisionDmgDoubt2 = Game1.currGameConstantsSetting.CollisionDmgDoubt2;
			multiplierChainsAmtDoubt = Game1.currGameConstantsSetting.MultiplierChainsAmtDoubt;
			scoreAmtDoubt = Game1.currGameConstantsSetting.ScoreAmtDoubt;

			initialise();
			meshName = eName;
			myGroup = ENEMY_GROUP.DOUBT;
		}

		/// <summary>
		/// Enemy's constructor still runs this class's initialise(), which picks a random spawn and
		/// turns on spawn invincibility; the assignments here then replace position with pos at
		/// height 50 before rebuilding the matrix.
		/// </summary>
		public Doubt(Game game, string eName, Vector2 pos)
			: base(game)
		{
			scale = Matrix.CreateScale(doubtScale, doubtScale, doubtScale);
			isDead = false;
			meshName = eName;
			myGroup = ENEMY_GROUP.DOUBT;
			positionIndexX = pos.X;
			positionIndexY = pos.Y;
			transAmtHalf = Game1.currGameConstantsSetting.TransAmtDoubt * 0.5f;
			transAmtFull = Game1.currGameConstantsSetting.TransAmtDoubt;
			transAmt = Game1.currGameConstantsSetting.TransAmtDoubt;

			collisionDmgDoubt = Game1.currGameConstantsSetting.CollisionDmgDoubt;
			collisionDmgDoubt2 = Game1.currGameConstantsSetting.CollisionDmgDoubt2;
			multiplierChainsAmtDoubt = Game1.currGameConstantsSetting.MultiplierChainsAmtDoubt;
			scoreAmtDoubt = Game1.currGameConstantsSetting.ScoreAmtDoubt;

			position = new Vector3(positionIndexX, 50.0f, positionIndexY);
			updateMatrix();

			base.Initialize();
		}
		~Doubt() { }

		/// <summary>
		/// These initialisers run before the base constructor, which matters because Enemy's
		/// constructor calls the initialise() override below, and that override indexes
		/// signedNumArray.
		/// </summary>
		int[] signedNumArray = new int[2];
		int signedNum = 1;
		int controlSignX = 1;
		int controlSignY = 1;
		public override void initialise()
		{
			scale = Matrix.CreateScale(doubtScale, doubtScale, doubtScale);
			isDead = false;
			enemySpawnInvincible = true;
			enemySpawnInvincibilityTime = Game1.currGameConstantsSetting.EnemySpawnInvincibilityTime;
			enemySpawnScale = 1.5f;
			enemySpawnSquashStretchTime = 1.5f;
			enemySpawnSquashStretchCurrtime = 0.0f;
			enemySpawnSquashStretchOn = true;

			// One random sign is shared by both axes, so the spawn lands where X and Z have the
			// same sign, each at Level.max times a fraction in [0, 1).
			signedNumArray[0] = -1;
			signedNumArray[1] = 1;
			signedNum = signedNumArray[Game1.random.Next(2)];
			positionIndexX = (float)(Level.max.X * Game1.random.NextDouble() * signedNum);
			positionIndexY = (float)(Level.max.Y * Game1.random.NextDouble() * signedNum);
			// Both axes are then shifted 250 units toward the origin. With Level.max.X at 4000, a
			// fraction of 0.5 and sign +1 gives 2000 - 250 = 1750, while a fraction of 0.01 gives
			// 40 - 250 = -210, past the origin.
			if (signedNum >= 0)
			{
				controlSignX = -1;
				controlSignY = -1;
			}
			else
			{
				controlSignX = 1;
				controlSignY = 1;
			}
			positionIndexX += controlSignX * 250;
			positionIndexY += controlSignY * 250;
			position = new Vector3(positionIndexX, 50.0f, positionIndexY);
			
			updateMatrix();
			base.Initialize();
		}

		/// <summary>
		/// Nothing is drawn once meInGame is false, which triggerCollision sets on death.
		/// </summary>
		public override void Draw(GameTime gameTime, Matrix camWorld)
		{
			if (meInGame)
			{
				Game1.device.BlendState = BlendState.AlphaBlend;

				if (!isAnimatedMesh)
				{
					foreach (ModelMesh mesh in mesh.Meshes)
					{
						foreach (BasicEffect effect in mesh.Effects)
						{
							effect.EnableDefaultLighting();
							effect.PreferPerPixelLighting = true;
							// Spawn pulse: coef = enemySpawnScale * sin(2*pi*t /
							// enemySpawnSquashStretchTime) + 1, one full sine cycle over the spawn
							// time. With the defaults 1.5 and 1.5, t = 0.375 gives 2.5, and t =
							// 1.125 gives -0.5, which the branch below remaps.
							if (enemySpawnSquashStretchOn)
							{
								float coefEnemySpawn = enemySpawnScale * (float)Math.Sin(2.0f / enemySpawnSquashStretchTime * (float)Math.PI * enemySpawnSquashStretchCurrtime) + 1.0f;

								// Values below 1 are compressed so the mesh never shrinks to zero
								// or flips. tempConst = (1 - 1/1.5)/1.5, about 0.222, so -0.5 maps
								// to about 0.667, and the lowest value 1 - s always lands on 1/s.
								if (1.0f > coefEnemySpawn)
								{
									float tempConst = (1.0f - 1.0f / enemySpawnScale) / enemySpawnScale;
									coefEnemySpawn = tempConst * coefEnemySpawn + (1.0f - tempConst);
								}

								// The pulse scale sits between the bone transform and scAndTrans,
								// so the model swells around its own origin before being placed in
								// the world.
								effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateScale(coefEnemySpawn) * scAndTrans;
							}
							else
							{ 
								effect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
							}
							effect.View = Game1.cam.view;
							effect.Projection = Game1.cam.proj;

							if (enemySpawnInvincible)
								effect.Alpha = 0.4f;
							else
								effect.Alpha = 1.0f;
						}

						mesh.Draw();
					}
				}
				else
				{
					// Same pulse as the static path; after it ends, the skinned model is drawn at
					// doubtAnimScale rather than 1.
					float coefEnemySpawn = 1.0f;

					if (enemySpawnSquashStretchOn)
					{
						coefEnemySpawn = enemySpawnScale * (float)Math.Sin(2.0f / enemySpawnSquashStretchTime * (float)Math.PI * enemySpawnSquashStretchCurrtime) + 1.0f;

						if (1.0f > coefEnemySpawn)
						{
							float tempConst = (1.0f - 1.0f / enemySpawnScale) / enemySpawnScale;
							coefEnemySpawn = tempConst * coefEnemySpawn + (1.0f - tempConst);
						}
					}
					else
					{
						coefEnemySpawn = doubtAnimScale;
					}
					// bind position
					for (int i = 0; i < myBones.Length; i++)
					{
						// Each skin transform is turned to orientAngle, scaled, moved to position
						// and lifted 500 units; myTranslation must be at least as long as myBones.
						myTranslation[i] = myBones[i] *
													Matrix.CreateRotationY(orientAngle) *
													Matrix.CreateScale(coefEnemySpawn) *
													Matrix.CreateTranslation(position) *
													Matrix.CreateTranslation(new Vector3(0.0f, 500.0f, 0.0f));
					}

					foreach (ModelMesh mesh in mesh.Meshes)
					{
						foreach (Effect effect in mesh.Effects)
						{
							((SkinnedEffect)effect).SetBoneTransforms(myTranslation);

							((SkinnedEffect)effect).View = Game1.cam.view;
							((SkinnedEffect)effect).Projection = Game1.cam.proj;
							// The skinned model stays translucent while invincible or while the
							// player is out of attack mode, the same states in which it neither
							// moves nor can be killed.
							if (enemySpawnInvincible || !Game1.pc.inAttackMode)
								((SkinnedEffect)effect).Alpha = 0.4f;
							else
								((SkinnedEffect)effect).Alpha = 1.0f;

							// after knightmare state is taken
							if (!Game1.pc.inAttackMode)
								((SkinnedEffect)effect).Alpha = 0.4f;
						}

						mesh.Draw();
					}
				}
			}
		}

		/// <summary>
		/// The pulse and invincibility timers run independently; while invincible the enemy does
		/// not move, and afterwards it chases only in attack mode.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			if (meInGame)
			{
				// enemy spawn invincibility protocol starts
				if (enemySpawnSquashStretchOn)
				{
					// The pulse stops on the first update after its time passes
					// enemySpawnSquashStretchTime, and Draw then drops the spawn scale.
					if (enemySpawnSquashStretchCurrtime > enemySpawnSquashStretchTime)
						enemySpawnSquashStretchOn = false;
					else
						enemySpawnSquashStretchCurrtime += (float)gameTime.ElapsedGameTime.TotalSeconds;
				}
				if (enemySpawnInvincible)
				{
					// Invincibility ends on the update after the timer goes negative.
					if (enemySpawnInvincibilityTime < 0.0f)
						enemySpawnInvincible = false;
					else
						enemySpawnInvincibilityTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
					// enemy's invincibility protocol ends
				}
				else if (Game1.pc.inAttackMode)
				{
					//velocity towards character
					if (animationPlayer.currentActionClip.identifier.Equals("BindPose"))
					{
						// The clip is switched only while the other one is active, so
						// SetActionClip runs once per transition instead of every frame.
						animationPlayer.SetActionClip("Floating");
					}
					Vector3 direction = Game1.pc.getPlayerPosition() - position;
					Vector2 orient = new Vector2(direction.X, direction.Z);

					// Within 12 units the enemy snaps onto the player; otherwise it moves transAmt
					// units per update along the unit direction, a fixed step that does not scale
					// with elapsed time.
					if (direction.Length() < 12.0f)
					{
						position = Game1.pc.getPlayerPosition();
					}
					else
					{
						direction.Normalize();
						position += direction * transAmt;
					}

					orient.Normalize();
					// orientAngle is measured from world -Z, with Vector2's -UnitY standing for
					// it. Acos only returns 0 to pi, so a positive orient.X mirrors the result to
					// 2*pi minus it. A player straight along +X gives Acos(0) = pi/2, mirrored to
					// 3*pi/2.
					float numer = Vector2.Dot(orient, -1.0f * Vector2.UnitY);
					orientAngle = (float)Math.Acos(numer);
					if (orient.X > 0)
						orientAngle = (float)(Math.PI * 2.0 - orientAngle);
				}
				else
				{
					if (animationPlayer.currentActionClip.identifier.Equals("Floating"))
					{
						animationPlayer.SetActionClip("BindPose");
					}
				}
				

				// Rebuilt every update, including during invincibility, so scAndTrans follows
				// position and orientAngle.
				updateMatrix();

				if (isAnimatedMesh)
					animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
			}
		}

		/// <summary>
		/// Hits are ignored while spawn-invincible or dead, and also when the player is not in
		/// attack mode, in which case the enemy survives. Otherwise playerHit chooses between a
		/// kill (score and drops) and a strike on the player (damage), and both end with the enemy
		/// removed.
		/// </summary>
		public override void triggerCollision(bool playerHit, bool weakness, int killedByWhat)
		{
			if (!enemySpawnInvincible)
			{
				if (!isDead)
				{
					// Normal game mode never gets the weakness bonus, so the flag is cleared
					// before scoring, the explosion and statistics read it.
					if (Game1.gametype == _GAMETYPE_.GAME_MODE_NORMAL)
						weakness = false;

					// activates when knightmare mode is recognized
					if (Game1.pc.inAttackMode) // equal difficulty between both like pre Game4Culture
					{
						bool dropHeart = false;
						if (!playerHit)
						{
							// updateMultiplier's result decides whether dropItem below adds a mana
							// crystal, so it must run first. The score uses the combo value read
							// before NewEnemyKilled advances the combo.
							dropHeart = Game1.pc.updateMultiplier(multiplierChainsAmtDoubt, position);

							Game1.pc.updateScore((scoreAmtDoubt + Game1.comboMgr.GetCurrentComboScore()), weakness);
							Game1.comboMgr.NewEnemyKilled();
						}
						

						if (playerHit)
						{
							Game1.gamePadVib.setVibration(Game1.controllingPlayer, 0.0f, 0.5f, Game1.pc.chargeAttackVibrationDuration);

							cue = AudioManager.GetCue("Hit");
							cue.Play();

							Game1.pc.currHealth -= collisionDmgDoubt;
							Game1.pc.reducedMaxHealth -= collisionDmgDoubt2;

							Game1.comboMgr.HitByEnemy();
						}

						if (!playerHit)
							dropItem(position, dropHeart);

						// Runs for both outcomes; the weakness flag picks the particle set.
						createExplosion(weakness); // parameterized in enemy class

						if (!isDead)
						{
							// This override does not call Enemy.triggerCollision, so these are the
							// only counter decrements for a Doubt.
							Game1.pc.killCounter++;
							Game1.enemyMgr.inGameEnemiesCount--;
							Game1.enemyMgr.doubtInGame--;
						}

						isDead = true;

						// killedBySource update
						killCounterUpdate(killedByWhat, weakness);

						if (!playerHit)
                            Game1.gResourceMgr.addOneScoreKill(position, scoreAmtDoubt + Game1.comboMgr.GetCurrentComboScore(), weakness);

						// Clearing meInGame stops Update and Draw for this object.
						meInGame = false;
						EnemyManager.enemyList.Remove(this);
					}
				}
			}
		}

///////////////////////////////////////// animation starts /////////////////////////////////////////
		public void animationSetup()
		{
			// The mesh must already be loaded and carry SkinningData in its Tag, otherwise this
			// throws. The clip names registered below are the ones Update switches between: frames
			// 1 to 100 for "BindPose" and 121 to 580 for "Floating".
			if (isAnimatedMesh)
			{
				SkinnedModel.SkinningData skinningData = mesh.Tag as SkinnedModel.SkinningData;
				if (skinningData == null)
					throw new InvalidOperationException
						("This model does not contain a SkinningData tag.");
				animationPlayer = new SkinnedModel.AnimationPlayer(skinningData);
				SkinnedModel.AnimationClip clip = skinningData.AnimationClips["Take 001"];
				animationPlayer.StartClip(clip);

				animationPlayer.actionClips.Add(new SkinnedModel.actionClip("BindPose", 1, 100));
				animationPlayer.actionClips.Add(new SkinnedModel.actionClip("Floating", 121, 580));

				// initial state
				animationPlayer.SetActionClip("BindPose");
			}
		}
///////////////////////////////////////// animation ends ///////////////////////////////////////////

		private void killCounterUpdate(int killedByWhat, bool weakness)
		{
			// Every kill increments the Doubt total on both the player and the current game
			// setting, and weakness kills add to a second pair. The switch then adds to one
			// per-source pair, so a killedByWhat value not listed there counts only toward the
			// totals.
			++(Game1.pc.numDoubtKilled);
			++(Game1.currGameSetting.numDoubtKilled);
			if (weakness)
			{
				++(Game1.pc.numDoubtKilledByWeakness);
				++(Game1.currGameSetting.numDoubtKilledByWeakness);
			}

			switch (killedByWhat)
			{
				case (int)ATTACKED_BY_TYPE.SWORD:
					++(Game1.pc.numDoubtKilledBySword);
					++(Game1.currGameSetting.numDoubtKilledBySword);
					break;
				case (int)ATTACKED_BY_TYPE.SWORD_SHOT:
					++(Game1.pc.numDoubtKilledBySwordShot);
					++(Game1.currGameSetting.numDoubtKilledBySwordShot);
					break;
				case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE:
					++(Game1.pc.numDoubtKilledByKayKnightAttackMode);
					++(Game1.currGameSetting.numDoubtKilledByKayKnightAttackMode);
					break;
				case (int)ATTACKED_BY_TYPE.KAY_ATTACK_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByKayKnightAttackModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByKayKnightAttackModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE:
					++(Game1.pc.numDoubtKilledByKayKnightDefenseMode);
					++(Game1.currGameSetting.numDoubtKilledByKayKnightDefenseMode);
					break;
				case (int)ATTACKED_BY_TYPE.KAY_DEFENSE_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByKayKnightDefenseModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByKayKnightDefenseModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE:
					++(Game1.pc.numDoubtKilledByLancelotKnightAttackMode);
					++(Game1.currGameSetting.numDoubtKilledByLancelotKnightAttackMode);
					break;
				case (int)ATTACKED_BY_TYPE.LANCELOT_ATTACK_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByLancelotKnightAttackModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByLancelotKnightAttackModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE:
					++(Game1.pc.numDoubtKilledByLancelotKnightDefenseMode);
					++(Game1.currGameSetting.numDoubtKilledByLancelotKnightDefenseMode);
					break;
				case (int)ATTACKED_BY_TYPE.LANCELOT_DEFENSE_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByLancelotKnightDefenseModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByLancelotKnightDefenseModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE:
					++(Game1.pc.numDoubtKilledByMerlinKnightAttackMode);
					++(Game1.currGameSetting.numDoubtKilledByMerlinKnightAttackMode);
					break;
				case (int)ATTACKED_BY_TYPE.MERLIN_ATTACK_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByMerlinKnightAttackModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByMerlinKnightAttackModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE:
					++(Game1.pc.numDoubtKilledByMerlinKnightDefenseMode);
					++(Game1.currGameSetting.numDoubtKilledByMerlinKnightDefenseMode);
					break;
				case (int)ATTACKED_BY_TYPE.MERLIN_DEFENSE_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByMerlinKnightDefenseModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByMerlinKnightDefenseModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE:
					++(Game1.pc.numDoubtKilledByGuinevereKnightAttackMode);
					++(Game1.currGameSetting.numDoubtKilledByGuinevereKnightAttackMode);
					break;
				case (int)ATTACKED_BY_TYPE.GUINEVERE_ATTACK_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByGuinevereKnightAttackModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByGuinevereKnightAttackModeSpecial);
					break;
				case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE:
					++(Game1.pc.numDoubtKilledByGuinevereKnightDefenseMode);
					++(Game1.currGameSetting.numDoubtKilledByGuinevereKnightDefenseMode);
					break;
				case (int)ATTACKED_BY_TYPE.GUINEVERE_DEFENSE_MODE_SPECIAL:
					++(Game1.pc.numDoubtKilledByGuinevereKnightDefenseModeSpecial);
					++(Game1.currGameSetting.numDoubtKilledByGuinevereKnightDefenseModeSpecial);
					break;
				default :
					break;
			}
		}
	}
}
