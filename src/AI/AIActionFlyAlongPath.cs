using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// 결정된 위치들로 이동하는 AI 액션.
	/// </summary>
	public class AIActionFlyAlongPath : AIAction
	{
		public bool UseFace;

		/// <summary>
		/// 이동할 위치 그룹으로 사용될 PositionGroup 컴포넌트.
		/// </summary>
		public PositionGroup PointGroup;

		/// <summary>
		/// 한 번 이동하는 데 걸리는 시간을 결정합니다.
		/// </summary>
		public float MoveDuration;

		/// <summary>
		/// 이동을 마친 후 얼마나 대기할 지 결정합니다.
		/// </summary>
		public float MoveWaitTime;
		public float Speed = 2f;
		public float DistanceFromStart = 6f;
		public float DistanceFromEnd = 3f;

		private Vector3[] _candidates;
		/// <summary>
		/// Holds the start point, two control points and the end point of one cubic curve.
		/// </summary>
		private Vector3[] _positions = new Vector3[4];
		private Vector3 _targetPosition;
		private Deck<Vector3> _deckCandidates = new Deck<Vector3>();

		private float _elapsedTime;
		private bool _isWaiting;

		public override void Initialization()
		{
			// Candidate positions are copied once here, so later movement of PointGroup children
			// has no effect.
			SetupCandidates();
		}

		public override void OnEnterState()
		{
			base.OnEnterState();

			// The deck is refilled only when exhausted, so every candidate is used once per
			// shuffle before any repeats.
			if (_deckCandidates.Count == 0)
			{
				SetupDeck();
			}

			SetupTargetPositions();
		}

		public override void PerformAction()
		{
			FlyBezier();
		}

		/// <summary>
		/// 베지어 곡선을 따라 나비를 이동시키는 함수.
		/// </summary>
		private void FlyBezier()
		{
			// Each cycle moves along the curve, waits MoveWaitTime unscaled seconds, then picks
			// the next candidate.
			if (_isWaiting)
			{
				// 대기 중이면 경과 시간을 누적하여 이동 준비 시간을 관리합니다.
				_elapsedTime += Time.deltaTime;

				// 대기 시간이 경과되었는지 확인하고 다음 이동을 준비합니다.
				if (_elapsedTime > MoveWaitTime)
				{
					_elapsedTime = 0;
					_isWaiting = false;

					// 덱에서 후보가 없으면 다시 덱을 준비합니다.
					if (_deckCandidates.Count == 0)
					{
						SetupDeck();
					}

					SetupTargetPositions();
				}
			}
			else if (_elapsedTime < MoveDuration)
			{
				// 대기 중이 아니면 베지어 곡선을 따라 나비를 이동시킵니다.
				Owner.position = new Vector3(
							CubicBezierCurve(_positions[0].x, _positions[1].x, _positions[2].x, _positions[3].x),
							CubicBezierCurve(_positions[0].y, _positions[1].y, _positions[2].y, _positions[3].y),
							CubicBezierCurve(_positions[0].z, _positions[1].z, _positions[2].z, _positions[3].z));

				// 경과 시간을 누적시켜 움직임을 제어합니다.
				_elapsedTime += Time.deltaTime * Speed;
			}
			else
			{
				// 이동 시간이 경과되었으면 경과 시간을 초기화하고 대기 상태로 변경합니다.
				_elapsedTime = 0;
				_isWaiting = true;
			}

			if (UseFace)
			{
				Owner.FaceToTarget();
			}
		}

		/// <summary>
		/// 베지어 곡선을 계산하는 함수.
		/// 매개 변수 a, b, c, d는 곡선을 조정하는 위치입니다.
		/// </summary>
		private float CubicBezierCurve(float a, float b, float c, float d)
		{
			// 현재 경과 시간을 전체 움직임 시간(MoveDuration)으로 나누어 정규화된 시간(normalized)을 계산합니다.
			float normalized = TSValueEx.SafeDivide(_elapsedTime, MoveDuration, 0f);
			// Repeated lerps evaluate the cubic Bezier. At t 0.5 with a 0, b 0, c 4 and d 4 the
			// result is 2.
			float lerp1 = Mathf.Lerp(a, b, normalized);
			float lerp2 = Mathf.Lerp(b, c, normalized);
			float lerp3 = Mathf.Lerp(c, d, normalized);
			float lerp4 = Mathf.Lerp(lerp1, lerp2, normalized);
			float lerp5 = Mathf.Lerp(lerp2, lerp3, normalized);

			// 보간된 값을 이용하여 최종 곡선 위치 계산
			return Mathf.Lerp(lerp4, lerp5, normalized);
		}

		private void SetupCandidates()
		{
			// PointGroup must be assigned. A group with no children leaves the deck empty.
			_candidates = new Vector3[PointGroup.Children.Count];
			for (int i = 0; i < PointGroup.Children.Count; i++)
			{
				_candidates[i] = PointGroup.Children[i].position;
			}
		}

		private void SetupDeck()
		{
			if (_deckCandidates.Count == 0)
			{
				_deckCandidates.AddRange(_candidates);
				_deckCandidates.Shuffle();
			}
		}

		/// <summary>
		/// 이동을 시작할 때 마다, 새로운 곡선을 설정하기 위해 무작위의 위치 지점을 갱신합니다. (목표물, 시작, 제어)
		/// </summary>
		private void SetupTargetPositions()
		{
			_targetPosition = _deckCandidates.Pick();

			// 베지어 곡선의 시작 위치를 현재 오브젝트의 위치로 설정합니다.
			_positions[0] = Owner.position;
			// 첫 번째 중간 위치를 현재 위치를 기준으로 설정하고, 무작위로 조금씩 벗어나게 합니다.
			_positions[1] = Owner.position + DistanceFromStart * UnityEngine.Random.Range(-1f, 1f) * Vector3.right + DistanceFromStart * UnityEngine.Random.Range(-0.15f, 1f) * Vector3.up + DistanceFromStart * UnityEngine.Random.Range(-1f, -0.8f) * Vector3.forward;
			// 두 번째 중간 위치를 목표 위치에서 일정 거리만큼 떨어진 곳으로 설정하고, 무작위로 조금씩 벗어나게 합니다.
			_positions[2] = _targetPosition + DistanceFromEnd * UnityEngine.Random.Range(-1f, 1f) * Vector3.right + DistanceFromEnd * UnityEngine.Random.Range(-1f, 1f) * Vector3.up + DistanceFromEnd * UnityEngine.Random.Range(0.8f, 1f) * Vector3.forward;
			// 베지어 곡선의 끝 위치 : 타겟의 위치
			_positions[3] = _targetPosition;
		}
	}
}
