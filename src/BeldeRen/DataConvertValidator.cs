using System;
using System.Collections.Generic;
using UnityEngine;

namespace BeldeRen
{
    public class DataConvertValidator
    {
        /// <summary>
        /// 필터링 된 데이터 사전
        /// <para/>키: 헤더
        /// <para/>값: 각각의 row에 대한 값
        /// </summary>
        private Dictionary<string, object> dataDict;

        /// <summary>
        /// 로드한 시트 이름
        /// </summary>
        private readonly string sheetName;

        /// <summary>
        /// Checks run in order: key present, text non-empty, convertible to typeCode. Each failure
        /// logs and returns false. The converted value is discarded. For example, "abc" to Int32
        /// fails.
        /// </summary>
        public bool IsValid<T>(string key, TypeCode typeCode)
        {
            /// 키를 가지고 있지 않음
            if (!dataDict.ContainsKey(key))
            {
                Debug.LogError($"[{sheetName}/{key}]키를 가지고 있지 않습니다.");
                return false;
            }

            /// 값이 없음
            object value = dataDict[key];
            if (string.IsNullOrEmpty(value.ToString()))
            {
                Debug.LogError($"[{sheetName}/{key}] 값을 가지고 있지 않습니다.");
                return false;
            }

            /// 형변환이 불가능한 값임
            try
            {
                Convert.ChangeType(value, typeCode);
            }
            catch (Exception ex)
            {
                Debug.LogError($"[{sheetName}/{key}]의 형식이 잘못되었습니다. Exception: {ex}");
                return false;
            }

            return true;
        }
    }
}
