/*
 * Runs queued steps in order on a component added to a GameObject. Add and Wait enqueue steps and
 * Execute starts them, and each step receives a continuation that moves on to the next step. When
 * a continuation is called synchronously inside a step, Next sees isRunning, sets
 * isContinueRequested and lets the do-while loop run the next step, so long synchronous chains do
 * not grow the stack. The component destroys itself when the queue empties, and Disable clears the
 * queue so that later continuations stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// 処理を順番に実行する
	/// 非同期の処理は渡された Action を呼ぶと次へ進む 全て終わると自身を破棄する
	/// </summary>
	public class ActionChainManager : MonoBehaviour
	{
		private readonly Queue<Action<Action>> steps = new Queue<Action<Action>>();
		private bool isExecuting;
		private bool isDisabled;
		private bool isRunning;
		private bool isContinueRequested;

		public static ActionChainManager Create(GameObject owner)
		{
			return owner.AddComponent<ActionChainManager>();
		}

		// 引数リストの無い delegate { } は同期処理として扱う
		[OverloadResolutionPriority(1)]
		public ActionChainManager Add(Action step)
		{
			return Add((Action _next) =>
			{
				if (step != null)
				{
					step();
				}
				_next();
			});
		}

		public ActionChainManager Add(Action<Action> step)
		{
			if (step != null)
			{
				steps.Enqueue(step);
			}
			return this;
		}

		public ActionChainManager Wait(float seconds)
		{
			return Add((Action _next) =>
			{
				// The coroutine runs on this component, so destroying it stops the wait.
				StartCoroutine(WaitCoroutine(seconds, _next));
			});
		}

		public void Execute()
		{
			if (isExecuting || isDisabled)
			{
				return;
			}
			isExecuting = true;
			Next();
		}

		public void Disable()
		{
			isDisabled = true;
			steps.Clear();
		}

		private void Next()
		{
			// 同期的に完了した処理は再帰せずにループで進める
			if (isRunning)
			{
				isContinueRequested = true;
				return;
			}

			isRunning = true;
			try
			{
				do
				{
					isContinueRequested = false;
					// Unity's overloaded equality makes a destroyed component compare equal to
					// null, so a continuation arriving after destruction stops here.
					if (isDisabled || this == null)
					{
						return;
					}
					if (steps.Count == 0)
					{
						isExecuting = false;
						Destroy(this);
						return;
					}

					var step = steps.Dequeue();
					var isCalled = false;
					step(() =>
					{
						// A step that calls its continuation twice advances the chain only once.
						if (isCalled)
						{
							return;
						}
						isCalled = true;
						Next();
					});
				}
				while (isContinueRequested);
			}
			finally
			{
				isRunning = false;
			}
		}

		private IEnumerator WaitCoroutine(float seconds, Action next)
		{
			yield return new WaitForSeconds(seconds);
			next();
		}
	}
}
