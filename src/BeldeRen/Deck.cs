/*
 * Holds an ordered list of items that can be shuffled and drawn from the front, with Add skipping
 * values already present unless NotCheckContanisSameValue is set. The constructors and Set copy
 * items in without that check, while Add and both AddRange overloads go through it. Pick removes
 * and returns index 0, so shuffling first gives draws in random order without replacement. The
 * static CreateRandomDeck helpers build a shuffled deck of consecutive ints.
 */
using System;
using System.Collections.Generic;

namespace BeldeRen
{
	/// <summary>
	/// 중복, 후보군 단계적 축소(소진 없이 계속 뽑기) 시 사용하기 위한 덱 클래스입니다.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	public partial class Deck<T>
	{
        /// <summary>
        /// 컨텐츠 포함 여부를 확인하지 않습니다.
        /// </summary>
        public bool NotCheckContanisSameValue = false;
		public int Count => deck.Count;
		public List<T> deck = new List<T>();

		public Deck() { }
		public Deck(T[] values)
		{
			deck.AddRange(values);
		}
		public Deck(IList<T> values)
		{
			deck.AddRange(values);
		}

		public bool Contains(T content) => deck.Contains(content);
		public void Add(T content)
		{
			if(NotCheckContanisSameValue)
			{
				deck.Add(content);
				return;
			}

			// This is a linear scan on every call, so adding n items one by one costs on the order
			// of n squared comparisons.
			if (deck.Contains(content) == false)
            {
                deck.Add(content);
            }
		}
		public void AddRange(T[] contents)
		{
			if (contents == null)
			{
				return;
			}

			for (int i = 0; i < contents.Length; i++)
			{
				Add(contents[i]);
			}
		}
		public void AddRange(IList<T> contents)
		{
			if (contents == null)
			{
				return;
			}

			for (int i = 0; i < contents.Count; i++)
			{
				Add(contents[i]);
			}
		}

		public void Remove(T content)
		{
			if (deck.Contains(content))
			{
				// List.Remove drops only the first equal item, so when duplicates are allowed the
				// later copies stay in the deck.
				deck.Remove(content);
			}
			else
			{
				Log.Error("Deck::Remove() 콘텐츠를 제거하지 못했습니다. 덱에 콘텐츠가 포함되어 있지 않습니다. {0}", content.ToString());
			}
		}

		public void RemoveAt(int index)
		{
			if (deck.Count > index)
			{
				deck.RemoveAt(index);
			}
			else
			{
				Log.Error("Deck::Remove() 콘텐츠를 제거하지 못했습니다. 덱의 개수가 인덱스보다 적습니다. index: {0}, count: {1}", index.ToString(), Count.ToString());
			}
		}

		public void Set(T[] contents)
		{
			// Null or empty input leaves the current contents untouched instead of clearing them,
			// and duplicates are copied exactly as given.
			if (contents == null || contents.Length == 0)
			{
				return;
			}

			if (deck.Count != 0)
			{
				deck.Clear();
			}

			for (int i = 0; i < contents.Length; i++)
			{
				deck.Add(contents[i]);
			}
		}

		public void Set(IList<T> contents)
		{
			if (contents == null || contents.Count == 0)
			{
				return;
			}

			if (deck.Count != 0)
			{
				deck.Clear();
			}

			for (int i = 0; i < contents.Count; i++)
			{
				deck.Add(contents[i]);
			}
		}

		public void Clear() => deck.Clear();

		public T Get(int index)
		{
			// Only the upper bound is checked: an index at or past Count yields default, while a
			// negative index goes on to the list indexer, which throws.
			if (deck.Count > index)
			{
				return deck[index];
			}

			return default;
		}

		public T Pick()
		{
			if (deck.Count != 0)
			{
				T cardData = deck[0];
				deck.RemoveAt(0);

				return cardData;
			}

			Log.Error("Deck::Pick() 선택에 실패했습니다. 덱 수가 0입니다.");
			return default;
		}

		public void Shuffle()
		{
			if (deck.Count > 1)
			{
				int n = deck.Count;

				while (n > 1)
				{
					n--;
					int j = TSRandomEx.Range(0, n + 1);

					T temp = deck[j];
					deck[j] = deck[n];
					deck[n] = temp;
				}
			}
		}

		public T[] ToArray() => deck?.ToArray();
	}

	/// <summary>
	/// 덱 불러오기용 static 함수.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public partial class Deck<T>
	{
		/// <summary>
		/// 인덱스 domain: [0, maxLength) 
		/// </summary>
		/// <param name="maxLength"></param>
		/// <returns></returns>
		public static Deck<int> CreateRandomDeck(int maxLength)
		{
			Deck<int> deck = new Deck<int>();
			for (int i = 0; i < maxLength; i++)
			{
				deck.Add(i);
			}
			deck.Shuffle();

			return deck;
		}

		/// <summary>
		/// 인덱스 domain: [startIndex, maxLength) 
		/// </summary>
		/// <param name="maxLength"></param>
		/// <returns></returns>
		public static Deck<int> CreateRandomDeck(int startIndex, int maxLength)
		{
			Deck<int> deck = new Deck<int>();
			// For example, startIndex 2 and maxLength 5 give 2, 3 and 4 in shuffled order, and a
			// startIndex at or above maxLength gives an empty deck.
			for (int i = startIndex; i < maxLength; i++)
			{
				deck.Add(i);
			}
			deck.Shuffle();

			return deck;
		}
	}

}
