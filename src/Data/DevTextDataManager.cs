using System;
using System.Collections.Generic;
using System.IO;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// ItemName 등 필요한 Text 데이터를 생성하여 Enum 타입으로 관리하도록 돕는 함수
    /// </summary>
    public class DevTextDataManager : Singleton<DevTextDataManager>
    {
        // 아이템이름 작성 Path
        private const string ITEM_TEXT_PATH = "Assets/Resources/Text/ItemNameEnum";

        // 기존 아이템이름 리스트
        public List<string> ItemNameList = new List<string>();

        /// <summary>
        /// 파일 경로 확인, Enum의 요소를 리스트에 넣고 리스트를 텍스트로, 텍스트 파일이
        /// </summary>
        public void RefreshData(string itemName)
        {
            // The created file is closed at once so LoadText can open the same path with
            // StreamWriter.
            if (!File.Exists(ITEM_TEXT_PATH))
            {
                FileStream fs = File.Create("Assets/Resources/Text/ItemNameEnum.txt");
                fs.Close();
            }

            // Existing enum names go in first so the new name ends up as the last member; the text
            // is written before it is renamed to .cs.
            LoadItemName();
            Add(itemName);

            LoadText();
            ChangeFile();
        }

        // 새로운 아이템이름 추가
        private void Add(string ItemName)
        {
            ItemNameList.Add(ItemName);
        }

        // Enum타입으로 되어있던 기존 아이템이름 받아옴.
        private void LoadItemName()
        {
            var names = Enum.GetNames(typeof(ItemNames));
            ItemNameList.Clear();

            for (var i = 0; i < names.Length; i++)
            {
                ItemNameList.Add(names[i]);
            }
        }

        // 아이템 이름텍스트로 작성
        private void LoadText()
        {
            var writer = new StreamWriter("Assets/Resources/Text/ItemNameEnum.txt");

            if (writer != null)
            {
                writer.WriteLine("namespace ObmeRix");
                writer.WriteLine("{");
                writer.WriteLine("\t public enum ItemNames");
                writer.WriteLine("\t{");

                for (var i = 0; i < ItemNameList.Count; i++)
                {
                    // Each name becomes a member followed by a comma, so it must be a valid C#
                    // identifier or the generated file will not compile.
                    writer.WriteLine("\t\t" + ItemNameList[i] + ",");
                }

                writer.WriteLine("\t}");
                writer.WriteLine("}");
                writer.Flush();
                writer.Close();
            }
        }

        // 모든 아이템이 첨가된 txt 파일의 이름을 cs로 변환 기존 cs파일 삭제
        private void ChangeFile()
        {
            try
            {
                var changeFileName = Path.ChangeExtension(ITEM_TEXT_PATH + ".txt", ".cs");
                // The old .cs file is removed first because File.Move throws when the destination
                // already exists.
                File.Delete("Assets/Resources/Text/ItemNameEnum.cs");
                File.Move(ITEM_TEXT_PATH + ".txt", changeFileName);
            }
            catch (Exception e)
            {
                Log.Info(LogTags.Develop, "cs파일 이 만들어지지 않았습니다. : " + e.Message);
            }
        }
    }
}
