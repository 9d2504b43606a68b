// The boards the games aim at: a flat grid of box parts, each of which can be aimed at and hit.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The standard board, named `name`: for each of the 20 sectors a double (Board_A_2), an outer and an
    /// inner single (Board_A_1_0, Board_A_1_1) and a treble (Board_A_3), in columns of 0.1, sectors 1 to
    /// 10 above and 11 to 20 below the bulls (Board_25_1, Board_25_2); on the layer Board, with box
    /// colliders, facing -z (the camera).
    /// </summary>
    static GameObject MakeBoard(string name, GameObject parent, Vector3 position)
    {
        GameObject board = Make(name, parent, position);
        void BoardPart(string part, float column, float row)
        {
            GameObject go = Make(part, board, new Vector3(column, row, 0) * 0.1f, typeof(Renderer), typeof(BoxCollider));
            go.layer = LayerMask.NameToLayer("Board");
            go.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.02f);
        }
        string[] rows = { "2", "1_0", "3", "1_1" };
        for (int area = 1; area <= 20; area++)
        {
            for (int row = 0; row < rows.Length; row++)
            {
                BoardPart("Board_" + area + "_" + rows[row], (area - 1) % 10 - 4.5f, area <= 10 ? 4 - row : -1 - row);
            }
        }
        BoardPart("Board_25_1", -0.5f, 0);
        BoardPart("Board_25_2", 0.5f, 0);
        return board;
    }
}
