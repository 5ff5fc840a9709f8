/*
 * Builds a popup keypad (digits 0–9, backspace, confirm) that edits a label holding a non-negative
 * integer with comma separators, and on confirm passes the parsed value to the static
 * confirmHandle and closes. numberTime tracks how many digits sit in the current comma group.
 * OnNumberClick and the backspace branch of OnClick both keep it in step with the text.
 */
using UnityEngine;

public class NumberInput : Window {

    //以下常量用于布局的对齐
    private const int NUMBER_L = 100; //九宫格按钮宽高
    private const int NUMBER_SPACE = 110; //九宫格间隔

    /// <summary>
    /// Static, so destroy clears it and a caller has to set it again each time the keypad is
    /// opened.
    /// </summary>
    public static IntCallback confirmHandle;

    private UILabel inputText;

    private int numberTime;

    protected override void OnStart() {
        z = -700;
        InitUI();
        // Starts at 1 because the first digit replaces the initial "0" without incrementing the
        // counter.
        numberTime = 1;
        updateReaderQ(3450);
    }

    public override void destroy() {
        base.destroy();
        confirmHandle = null;
    }

    private void InitUI() {
        setSize(500, 438);
        UISprite inputButton = UICreate.createUISprite(content, "ComboBox_defaultImage", 255, 2);
        inputButton.SetDimensions(428, 50);
        inputButton.type = UISprite.Type.Sliced;
        inputText = UICreate.createLabel(inputButton.gameObject, "0", 0, 0, NUMBER_L, 30, 20);
        inputText.fontSize = 40;
        inputText.pivot = UIWidget.Pivot.Right;
        inputText.transform.localPosition = new Vector3(195, 0, 0);

        //九宫格处理
        for(int i = 1; i < 10; i++) {
            // Keys 1–9 form a 3x3 block; for i = 5, column 1 and row 1 give x = 200, y = -195.
            int x = 90 + ((i - 1) % 3) * NUMBER_SPACE;
            int y = -85 - ((i - 1) / 3) * NUMBER_SPACE;
            Button number = UICreate.createButton(content, i.ToString(), x, y, NUMBER_L, NUMBER_L, 80);
            number.styleName = "NumberInput";
            // The handlers append the GameObject name as the typed digit, so it must equal the
            // key's digit.
            number.name = i.ToString();
            number.onClick = OnNumberClick;
            number.SetButtonColor(true);
        }
        Button bBack = UICreate.createButton(content, "", 420, -85, NUMBER_L, NUMBER_L, 24);
        bBack.styleName = "NumberInput";
        bBack.name = "del";
        bBack.onClick = OnClick;
        bBack.SetButtonColor(true);
        UISprite backImage = UICreate.createUISprite(bBack.gameObject, "numberArrow", 0, 0);
        backImage.SetDimensions(60, 50);
        backImage.depth = 1;

        Button bConfirm = UICreate.createButton(content, LanUtil.getValue(11), 420, -195, NUMBER_L , NUMBER_L, 40);
        bConfirm.styleName = "NumberInput";
        bConfirm.name = "ok";
        bConfirm.onClick = OnClick;
        bConfirm.SetButtonColor(true);
        Button num0 = UICreate.createButton(content, "0", 420, -305, NUMBER_L, NUMBER_L, 80);
        num0.styleName = "NumberInput";
        num0.name = "0";
        num0.onClick = OnNumberClick;
        num0.SetButtonColor(true);
    }

    private void OnClick(GameObject go) {
        switch(go.name) {
            case "del":  //backspace
                string rawText = inputText.text;
                if(rawText.Length < 2) {
                    inputText.text = "0";
                } else {
                    int number = rawText.Length - 1;
                    // Deleting the first digit of a group also drops the comma before it: "123,4"
                    // with numberTime 1 becomes "123" with numberTime 3.
                    if(--numberTime == 0) {
                        number--;
                        numberTime = 3;
                    }
                    inputText.text = rawText.Substring(0, number); //截取到算式的倒数第二位, 0 - 1
                }
                break;
            case "ok":
                // The length cap in OnNumberClick allows at most six digits, so the parsed value
                // fits an int.
                int number2 = int.Parse(inputText.text.Replace(",", ""));
                if(confirmHandle != null) confirmHandle(number2);
                destroy();
                break;
        }
    }

    private void OnNumberClick(GameObject number) {
        // The check counts commas, so "123,456" (seven characters) is the longest text.
        if (inputText.text.Length > 6) return;
        if(inputText.text == "0")
            inputText.text = number.name;
        else {
            // Grouping counts from the first digit typed: typing 1, 2, 3, 4 gives "123,4".
            if(++numberTime == 4) {
                numberTime = 1;
                inputText.text += ",";
            }
            inputText.text += number.name;
        }
    }
}
