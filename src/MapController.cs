using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MapController : MonoBehaviour
{   
    public GameObject timeControler;
    public GameObject youWinScore;
    public GameObject bestScore;
    static int ROWs = 10;
    static int COLs = 16;
    public GameObject scoreText;
    private int score = 0;
    Dictionary<Vector2,int> positiveList = new Dictionary<Vector2,int>();
    Vector2[][] typePos = new Vector2[28][];
    int activeNumber = (ROWs-2)*(COLs-2);
    GameObject[,] item = new GameObject[COLs,ROWs];
    int[,] imageNumber = new int[COLs,ROWs];
    bool[,] logic = new bool[COLs,ROWs];
    
    private int level ;
    public GameObject red1 ;

    public GameObject Prefab;
    private GameObject item1;
    private GameObject item2;
   

    public GameObject win;

    private LineRenderer pointA;
    private LineRenderer pointB;
    private LineRenderer pointC;
    private Stack<GameObject> connectPoints = new Stack<GameObject>();

    Vector2 checkPoint ;

    /// <summary>
    /// True when both cells hold the same tile number. No bounds check is done; both indexes must
    /// be on the board.
    /// </summary>
    public bool compareNumber(Vector2 index1 ,Vector2 index2){
        if( (imageNumber[(int)index1.x,(int)index1.y] == imageNumber[(int)index2.x,(int)index2.y])){
            return true;
        }
        return false;
    }
    void saveLevelData(){
        level = GlobalVariable.instance.currentLevel;
        GlobalVariable.instance.saveData();
    }
    void loadLevelData(){
        level = GlobalVariable.instance.currentLevel;
    }
    //------------------------------------------------------------------------------------------------
    public bool checkLineX(Vector2 index1,Vector2 index2){///Kiểm tra cùng hàng
        int id1 , id2 ,id3 , check;
        id1 = (int)index1.x; ///Tọa độ cột X của index1
        id2 = (int)index2.x; ///Tọa độ cột X của index2
        id3 = (int)index1.y; ///Hàng cần kiểm tra
        check = 0;

        if(id2>id1){   ///Dựa vào index2 để chọn dấu
            check = 1;
        }else{
            check = -1;///Dựa vào index2 để chọn dấu
        }

        // do-while steps before it tests, so index1's own cell is never checked. Leaving the grid
        // breaks with id1 at -1 or COLs, which can never equal id2.
        do{
            id1 = id1 + check;  ///Tọa độ cần kiểm tra
            if(id1 > (COLs-1) || id1 < 0) ///Xảy ra ngoại lệ
                break;
        }while(logic[id1,id3]==false);   ///Tìm thấy 1 vật thì kết thúc

        if(id1==id2){///Tìm thấy index2

            // checkPoint records the last index1 that led to success. countingPoint later reads it
            // to draw the connecting line.
            checkPoint = index1;   /// gắn checkPoint là vị trí mới của index1
            return true;
        }
        return false;   
    }
      /// <summary>
      /// Same as checkLineX, but along index1's column toward index2's row.
      /// </summary>
      public bool checkLineY(Vector2 index1,Vector2 index2){ ///Kiểm tra cùng hàng
        int id1 , id2 ,id3 , check;
        id1 = (int)index1.y;   ///Tọa độ hàng Y của index1
        id2 = (int)index2.y;   ///Tọa độ hàng Y của index2
        id3 = (int)index1.x;   ///Cột cần kiểm tra
        check = 0;

        if(id2>id1){   ///Dựa vào index2 để chọn dấu
            check = 1;
        }else{
            check = -1;///Dựa vào index2 để chọn dấu
        }

        do{
            id1 = id1 + check;  ///Hàng cần kiểm tra
            if(id1 > (ROWs-1) || id1 < 0) ///Xảy ra ngoại lệ
                break;
        }while(logic[id3,id1]==false);   ///Tìm thấy 1 vật thì kết thúc

        if(id1==id2){///Tìm thấy index2

              checkPoint = index1;   /// gắn checkPoint là vị trí mới của index1
            return true;
        }
        return false;   
    }
     /// <summary>
     /// One-turn path: tries the corner that shares index1's row and index2's column, then the
     /// corner that shares index1's column and index2's row.
     /// </summary>
     public bool checkline2XY(Vector2 index1,Vector2 index2){ ///cùng cột


        Vector2 temp1 = new Vector2(index2.x,index1.y); /// gán lần 1 bằng index2 lần 2 bằng index1
        Vector2 temp2 = new Vector2(index1.x,index2.y);

        // A corner is only usable if empty. It is marked true for a moment so the straight-line
        // walks treat it as their target, then cleared on every exit so logic is left as it was.
        if(logic[(int)temp1.x,(int)temp1.y]==false){   ///Temp trong trường hợp 2
            logic[(int)temp1.x,(int)temp1.y] = true;  ///Set true cho temp1
            if(checkLineX(index1 , temp1)){///Nếu cùng dòng với index1
                if(checkLineY(temp1,index2)){///Nếu cùng cột với index2
                    logic[(int)temp1.x,(int)temp1.y] = false; ///Set logic false
                    return true;  ///Tìm thấy đường đi 
                }  
            }
            logic[(int)temp1.x,(int)temp1.y] = false;///Set logic false
        }

        if(logic[(int)temp2.x,(int)temp2.y]==false){///tương tự cho Temp2
            logic[(int)temp2.x,(int)temp2.y] = true;
            if(checkLineY(index1 , temp2)){
                if(checkLineX(temp2,index2)){
                    logic[(int)temp2.x,(int)temp2.y] = false;
                    return true;
                }  
            }  
            logic[(int)temp2.x,(int)temp2.y] = false;
        }
        return false;
    }
    /// <summary>
    /// Used when both cells share a row. Slides a start point up or down index1's column through
    /// empty cells and tries a one-turn path from each, giving paths with two turns that go around
    /// the row.
    /// </summary>
    public bool checklineTH34_Y(Vector2 index1 , Vector2 index2){ ///Line 3 4
        int check = 1;
        Vector2 temp = index1;
        
        do{
            temp.y += check;
            // temp.y is raised before it is read, so a start point on the last row is never
            // stepped past the grid. The loop also stops at the first occupied cell, since the
            // path cannot pass through it.
            if(logic[(int)temp.x, (int)temp.y]==true){ ///Tìm thấy 1 vật phải kết thúc
                break;
            }
           
            if(checkline2XY(temp,index2)){     ///Nếu tìm thấy đúng => TRUE
                return true;
            }
        }while(temp.y < (ROWs-1)); ///Nếu row của temp = ROW -1 thì kết thúc vòng lặp
        /// trở lại temp = index1 để trở về dc
        check = -1;
        temp = index1;
    
        do{
            temp.y += check;
             if(logic[(int)temp.x, (int)temp.y]==true){///Tìm thấy 1 vật phải kết thúc
                break;
            }
            
            if(checkline2XY(temp,index2)){///Nếu tìm thấy đúng => TRUE
                return true;
            }            
        }while(temp.y >0); ///Nếu row của temp = 0 thì kết thúc vòng lặp
        return false;   ///Chắc chắn không tồn tại đường đi 3,4
    }
       /// <summary>
       /// Column case: slides a start point left and right along index1's row, then tries a
       /// one-turn path from each.
       /// </summary>
       public bool checklineTH34_X(Vector2 index1 , Vector2 index2){ ///Line 3 4
        int check = 1;
        Vector2 temp = index1;
        
        do{
            temp.x += check;
            if(logic[(int)temp.x, (int)temp.y]==true){///Tìm thấy 1 vật phải kết thúc
                break;
            }
           
            if(checkline2XY(temp,index2)){///Nếu tìm thấy đúng => TRUE
                return true;
            }
        }while(temp.x < (COLs-1)); ///Nếu row của temp = COL -1 thì kết thúc vòng lặp
        /// trở lại temp = index1 để trở về dc
        check = -1;
        temp = index1;

        do{
            temp.x += check;
            if(logic[(int)temp.x, (int)temp.y]==true){///Tìm thấy 1 vật phải kết thúc
                break;
            }
         
            if(checkline2XY(temp,index2)){///Nếu tìm thấy đúng => TRUE
                return true;
            }            
        }while(temp.x > 0);///Nếu row của temp = 0 thì kết thúc vòng lặp
        return false;   ///Chắc chắn không tồn tại đường đi 3,4
    }
    /// <summary>
    /// Two-turn paths whose first leg runs from index1 toward index2, first along the row and then
    /// along the column. The walk stops before reaching index2's coordinate; the corner case there
    /// is already covered by checkline2XY.
    /// </summary>
    public bool checklineTH56(Vector2 index1 , Vector2 index2){ ///Line 5 6

        int id1 , id2 ,id3 , check;  ///Check 1 -> 5
        id1 = (int)index1.x; ///Tọa độ cột X của index1
        id2 = (int)index2.x; ///Tọa độ cột X của index2
        id3 = (int)index1.y; ///Hàng cần kiểm tra
        check = 0;

        if(id2>id1){   ///Dựa vào index2 để chọn dấu
            check = 1;
        }else{
            check = -1;///Dựa vào index2 để chọn dấu
        }

        do{
            id1 = id1 + check;///Tọa độ cột cần kiểm tra

            // An occupied cell blocks the leg. Reaching id2 ends the walk because going further
            // would only repeat the one-turn check.
            if(logic[id1,id3]==true||id1==id2){///Tìm thấy 1 vật/ có index2 thì kết thúc
                break;
            }

            if(checkline2XY(new Vector2(id1,id3),index2)){ ///Tìm thấy đúng tọa độ => TRUE
                return true;
            }
        }while(id1!=id2-check);   ///Khi gần đến index2

        id1 = (int)index1.y; ///Tọa độ hàng của index1
        id2 = (int)index2.y; ///Tọa độ hàng của index2
        id3 = (int)index1.x; ///Cột cần kiểm tra
        check = 0;         ///contiue...

        if(id2>id1){   
            check = 1;
        }else{
            check = -1;
        }

        do{
            id1 = id1 + check; ///Tọa độ hàng cần kiểm tra
            if(logic[id3,id1]==true||id1==id2){  ///Tìm thấy 1 vật/ có index2 thì kết thúc
                break;
            }
            if(checkline2XY(new Vector2(id3,id1),index2)){  ///Tìm thấy đúng tọa độ => TRUE
                return true;
            }  
        }while(id1!=id2-check); ///Khi gần đến index2
        
        return false;   ///Chắc chắn không tồn tại đường đi 5,6
    }
    /// <summary>
    /// Two-turn paths that leave the box between the two cells: it goes past index2's column or
    /// row, or goes away from it on the far side of index1, so routes over the border ring are
    /// found too.
    /// </summary>
    public bool checklineTH78(Vector2 index1 , Vector2 index2){ ///Line 7 8
        Vector2 temp1 = new Vector2(index2.x,index1.y); 
        Vector2 temp2 = new Vector2(index1.x,index2.y);

        Vector2 temp3 = new Vector2(0,0);

        int check = 0;

        if(index1.x < temp1.x){ ///Kiểm tra index1 ở bên trái hoặc phải index2
            check = 1;
        }else{
            check = -1;
        }
        ///BEGIN lấy temp1 th7
        if(logic[(int)temp1.x,(int)temp1.y]==false){
            logic[(int)temp1.x,(int)temp1.y] = true; ///Nếu temp1 tồn tại
            if(checkLineX(index1 , temp1)){  ///Kiểm tra temp1 có cùng dòng index1 hay không

                temp3 = temp1;
                do{
                    temp3.x = temp3.x + check; ///Lấy temp3 để kiểm tra cột
                    if(logic[(int)temp3.x , (int)temp3.y]==true) { ///Gặp 1 vật trên đường đi
                        break;
                    }

                    if(checkline2XY(temp3,index2)){ ///TRUE
                        logic[(int)temp1.x,(int)temp1.y] = false;
                        return true;
                    }
                }while(temp3.x != COLs-1 && temp3.x != 0);///Kiểm tra đến khi gần biên
            }
            logic[(int)temp1.x,(int)temp1.y] = false;
        }
        ///END lấy temp1 th7

        ///di chuyển qua trái hoặc phải
        check = -1 * check;

       temp3 = index1;
        do{
            temp3.x = temp3.x + check; ///Lấy temp3 để so sánh với index2 

            /// Logic o = true
            if(logic[(int)temp3.x,(int)temp3.y]==true){ ///Gặp 1 vật trên đường đi
                break;
            }else{ ///Check index 1 & index2 nằm cùng dòng
                if(checkline2XY(temp3,index2)){///TRUE
                    return true;
                }
            }
        }while((temp3.x != COLs-1) && (temp3.x != 0) );///cho đến khi gặp index 2 - Điều kiện biên

        ///--------END TH7----------///

        ///Lấy Temp2 th8  index1.y < temp2.y

        if(index1.y < temp2.y){ ///Kiểm tra index1 dưới hoặc trên index2
            check = 1;
        }else{
            check = -1;
        }
        ///Lấy temp2 bắt đầu
        if(logic[(int)temp2.x,(int)temp2.y]==false){
            logic[(int)temp2.x,(int)temp2.y] = true;
            if(checkLineY(index1 , temp2)){///Check tọa độ X của temp2 và index1
                temp3 = temp2;
                
                do{
                    temp3.y = temp3.y + check; ///Lấy cột để kiểm tra
                    if(logic[(int)temp3.x,(int)temp3.y]==true){///Gặp 1 vật trên đường đi
                        break;
                    }

                    if(checkline2XY(temp3,index2)){///TRUE
                        logic[(int)temp2.x,(int)temp2.y] = false;
                        return true;
                    }
                }while(temp3.y != ROWs-1 && temp3.y != 0);///Cho đến khi gặp biên
            }
            logic[(int)temp2.x,(int)temp2.y] = false;
        }
       ///Lấy temp2 kết thúc
      
       check = -1 * check;   ///Di chuyển qua phải or trái
    
        temp3 = index1;
        
        do{
            temp3.y = temp3.y + check; ///Lấy cột để kiểm tra
             /// Logic o = true
            if(logic[(int)temp3.x , (int)temp3.y]==true) { ///Gặp 1 vật trên đường đi
                break;
            }else{
                if(checkline2XY(temp3,index2)){///Lấy temp3 để kiểm tra hàng
                    return true;   ////TRUE
                }
            }
        }while(temp3.y != ROWs-1 && temp3.y != 0); ///Kiểm tra đến khi gần biên
        return false; 
    }

    /// <summary>
    /// Tries path shapes from cheapest to most costly: straight line, sliding search for cells in
    /// one line, one turn, then the two two-turn searches. The result is only valid while logic
    /// marks both endpoints true.
    /// </summary>
    public bool compareLogic(Vector2 index1 ,Vector2 index2){
    //-------------------------------------------------------------------------
            if(index1.x == index2.x){///Check X bằng nhau
                if(checkLineY(index1 , index2)){
                    return true;
                }
                return checklineTH34_X(index1,index2);///Tìm theo dòng
            }
            if(index1.y == index2.y){ ///Check Y bằng nhau
               if(checkLineX(index1,index2)){ ///Cùng dòng
                    return true;
                }
               return checklineTH34_Y(index1 , index2);///Tìm theo cột
            }
            if(checkline2XY(index1,index2)){   ///xy
                return true;
            }
            if(checklineTH56(index1,index2)){ ///Tìm theo cột hoặc dòng
                return true;
            }
        return checklineTH78(index1,index2);  
    }

//----------------------------GUI VA DAU------------------------------
    void countingPoint(Vector2 index1 , Vector2 index2 , Vector2 index3){
        if(index1 == index3 ){
            connectPoints.Push(item[(int)index1.x,(int)index1.y]);
            connectPoints.Push(item[(int)index2.x,(int)index2.y]);
            return;
        }
        if(index1.x == index3.x || index1.y == index3.y){
            connectPoints.Push(item[(int)index1.x,(int)index1.y]);
            connectPoints.Push(item[(int)index3.x,(int)index3.y]);
            connectPoints.Push(item[(int)index2.x,(int)index2.y]);
            return;
        }else{
            connectPoints.Push(item[(int)index1.x,(int)index1.y]);
            if(index3.x == index2.x){
                // Chooses the corner between index1 and checkPoint so each pushed pair lies on one
                // row or column.
                connectPoints.Push(item[(int)index1.x,(int)index3.y]);
            }else{
                connectPoints.Push(item[(int)index3.x,(int)index1.y]);
            }
            connectPoints.Push(item[(int)index3.x,(int)index3.y]);
            connectPoints.Push(item[(int)index2.x,(int)index2.y]);
            return;
        }
    }
  
    /// <summary>
    /// Shows the path lines for about 0.3 seconds. Time.deltaTime stops growing while
    /// Time.timeScale is 0, so after youWin the lines stay on screen.
    /// </summary>
    IEnumerator lineFade() { 
        
        // With two points the segment is drawn straight from item1 to item2, and nothing is
        // popped. compareItem clears the stack afterwards.
        if(connectPoints.Count == 2){

            pointA.SetPosition(0,item1.transform.position);
            pointA.SetPosition(1,item2.transform.position);
              pointA.GetComponent<Renderer>().enabled = true;
        }else if(connectPoints.Count == 3){
            // Points come off in reverse push order, which still gives a connected line.
            GameObject pA = connectPoints.Pop();
            GameObject pB = connectPoints.Pop();
            GameObject pC = connectPoints.Pop();

            pointA.SetPosition(0,pA.transform.position);
            pointA.SetPosition(1,pB.transform.position);
            pointB.SetPosition(0,pB.transform.position);
            pointB.SetPosition(1,pC.transform.position);
            
            pointA.GetComponent<Renderer>().enabled = true;
            pointB.GetComponent<Renderer>().enabled = true;
        }else{
            GameObject pA = connectPoints.Pop();
            GameObject pB = connectPoints.Pop();
            GameObject pC = connectPoints.Pop();

            GameObject pD = connectPoints.Pop();

            pointA.SetPosition(0,pA.transform.position);
            pointA.SetPosition(1,pB.transform.position);
            pointB.SetPosition(0,pB.transform.position);
            pointB.SetPosition(1,pC.transform.position); 
            pointC.SetPosition(0,pC.transform.position);
            pointC.SetPosition(1,pD.transform.position);
            
            pointA.GetComponent<Renderer>().enabled = true;
            pointB.GetComponent<Renderer>().enabled = true;
            pointC.GetComponent<Renderer>().enabled = true;
        }
        

        float time = 0f;
        while(time < 0.3){
            yield return 0; ///Thời gian ngừng lại

            time += Time.deltaTime;
        }
        pointA.GetComponent<Renderer>().enabled = false;
        pointB.GetComponent<Renderer>().enabled = false;
        pointC.GetComponent<Renderer>().enabled = false;
    }
//---------------------------------------------------------------------
    private void randomOneForce(int randomNumber ){
        switch (randomNumber){
            
           
            
            case 1:
                for(int i = 1 ; i<= COLs-2 ; i++){ ///Quét từ cột 1
                    // Scans from the bottom interior row so the first empty cell found is the one
                    // deepest toward the pull direction.
                    for(int j= ROWs-2 ; j>=1 ; j--){ ///Quét từ hàng 8 => 1
                        if(logic[i,j]==false){ //Tìm thấy ô trống
                            applyOneForceYUp(new Vector2(i,j));///Áp dụng hiệu ứng Up
                            break;                      ///Tìm thấy j dưới cùng thì thoát
                        }
                    }
                }
                break;
            case 2:
                for(int i = 1 ; i<= COLs-2 ; i++){
                    for(int j= 1 ; j <= ROWs-2 ; j++){ ///Theo chiều thuận
                        if(logic[i,j]==false){
                            applyOneForceYDown(new Vector2(i,j));
                            break;
                        }
                    }
                }
                break;
            case 3:
            
                for(int i = 1 ; i<= ROWs-2 ; i++){ ///Quét từ hàng 1
                    for(int j= COLs-2 ; j >= 1 ; j--){ ///Quét từ cột 14
                        if(logic[j,i]==false){
                            applyOneForceXRight(new Vector2(j,i));
                            break;
                        }
                    }
                }
                break;
            case 4: 
           
                for(int i = 1 ; i<= ROWs-2 ; i++){
                    for(int j= 1 ; j <= COLs-2 ; j++){
                        if(logic[j,i]==false){
                            applyOneForceXLeft(new Vector2(j,i));
                            break;
                        }
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Fills the empty cell at index1 with the nearest tile at a smaller y, then moves the hole one
    /// step on and repeats. Tiles shift toward larger y. Does nothing if index1 is occupied.
    /// </summary>
    void applyOneForceYUp(Vector2 index1){
        Vector2 temp = Vector2.up;
        int lastChecked = 0;

        if(logic[(int)index1.x,(int)index1.y] == false){
            while(index1.y >= 1){
                // Reaching row 1 as the last row checked means no tile is left behind the hole, so
                // the loop stops.
                if(lastChecked == 1) break;
                for(int counter = (int)(index1-temp).y ; counter >= 1 ;counter--  ){   ///Từ counter đến hàng cuối đếm ngược
                    if(logic[(int)index1.x,counter]==true){
                        changeGameObject(index1 , new Vector2(index1.x,counter));
                        lastChecked = counter;
                        break;
                    }else{
                        lastChecked = counter;
                    }
                }
            index1 = index1 - temp;
            }
        }
    }
      void applyOneForceYDown(Vector2 index1){
        Vector2 temp = Vector2.down;
        int lastChecked = 0;

        if(logic[(int)index1.x,(int)index1.y] == false){
            while(index1.y <= (ROWs-2)){
                if(lastChecked == (ROWs-2)) break;
                for(int counter = (int)(index1-temp).y ; counter <= (ROWs-2) ;counter++  ){   ///Từ counter đến hàng cuối
                    if(logic[(int)index1.x,counter]==true){
                        changeGameObject(index1 , new Vector2(index1.x,counter));
                        lastChecked = counter;
                        break;
                    }else{
                        lastChecked = counter;
                    }
                }
            index1 = index1 - temp;
            }
        }
    }
     void applyOneForceXRight(Vector2 index1){
        Vector2 temp = Vector2.right;
        int lastChecked = 0;

        if(logic[(int)index1.x,(int)index1.y] == false){
            while(index1.x >=1){
                if(lastChecked == 1) break;
                for(int counter = (int)(index1-temp).x ; counter >= 1 ;counter--  ){   ///Từ counter đến hàng đầu
                    if(logic[counter,(int)index1.y]==true){
                        changeGameObject(index1 , new Vector2(counter,index1.y));
                        lastChecked = counter;
                        break;
                    }else{
                        lastChecked = counter;
                    }
                }
            index1 = index1 - temp;
            }
        }
    }
    void applyOneForceXLeft(Vector2 index1){
        Vector2 temp = Vector2.left;
        int lastChecked = 0;

        if(logic[(int)index1.x,(int)index1.y] == false){
            while(index1.x <= (COLs-2)){
                if(lastChecked == (COLs-2)) break;
                for(int counter = (int)(index1-temp).x ; counter <= (COLs-2) ;counter++  ){   ///Từ counter đến hàng cuối
                    if(logic[counter,(int)index1.y]==true){
                        changeGameObject(index1 , new Vector2(counter,index1.y));
                        lastChecked = counter;
                        break;
                    }else{
                        lastChecked = counter;
                    }
                }
            index1 = index1 - temp;
            }
        }
    }
     /// <summary>
     /// Level 3 style split: the cell's half of the board (upper rows 1..4 or lower rows 5..8) is
     /// packed toward its outer edge. (ROWs-2)/2 = 4 divides the 8 interior rows evenly.
     /// </summary>
     void applyTwoForceYOut(Vector2 index1){
        if(index1.y <=  (ROWs-2)/2){
            int lastChecked = 0;
            Vector2 temp = Vector2.down;
            if(logic[(int)index1.x,(int)index1.y] == false){
                while(index1.y <= (ROWs-2)/2){
                    if(lastChecked == (ROWs-2)/2) break;
                    for(int counter = (int)(index1-temp).y ; counter <= (ROWs-2)/2 ;counter++  ){   ///Từ counter đến hàng gần cuối
                        if(logic[(int)index1.x,counter]==true){
                            changeGameObject(index1 , new Vector2(index1.x,counter));
                            lastChecked = counter;
                            break;
                        }else{
                            lastChecked = counter;
                        }
                    }
                    index1 = index1 - temp;
                }
            } 
        }
        // Tested after the first block, which may have moved index1 into the other half. In that
        // case the second block also runs on the new hole position.
        if(index1.y >= ((ROWs-2)/2 +1)){
            int lastChecked = 0;
            Vector2 temp = Vector2.up;
            if(logic[(int)index1.x,(int)index1.y] == false){
                while(index1.y >= (ROWs-2)/2 +1){
                    if(lastChecked == (ROWs-2)/2 +1) break;
                    for(int counter = (int)(index1-temp).y ; counter >= (ROWs-2)/2 + 1 ;counter-- ){   ///Từ counter đến hàng 5
                        if(logic[(int)index1.x,counter]==true){
                            changeGameObject(index1 , new Vector2(index1.x,counter));
                            lastChecked = counter;
                            break;
                        }else{
                            lastChecked = counter;
                        }
                    }
                    index1 = index1 - temp;
                }
            }
        }
    }
     void applyTwoForceYIn(Vector2 index1){
        if(index1.y <=  (ROWs-2)/2){
            applyOneForceYUp(index1);
        }
        if(index1.y >= ((ROWs-2)/2 +1)){
            applyOneForceYDown(index1);
        }
    }
    /// <summary>
    /// Left half (columns 1..7) pulls tiles toward column 1 and right half (8..14) toward column
    /// 14. (COLs-2)/2 = 7.
    /// </summary>
    void applyTwoForceXOut(Vector2 index1){
        if(index1.x <=  (COLs-2)/2){
            Vector2 temp = Vector2.left;
            int lastChecked = 0;
            if(logic[(int)index1.x,(int)index1.y] == false){
                while(index1.x <= (COLs-2)/2){
                    if(lastChecked == (COLs-2)/2) break;
                    for(int counter = (int)(index1-temp).x ; counter <= (COLs-2)/2 ;counter++  ){   ///Từ counter đến hàng gần cuối
                        if(logic[counter,(int)index1.y]==true){
                            changeGameObject(index1 , new Vector2(counter,index1.y));
                            lastChecked = counter;
                            break;
                        }else{
                            lastChecked = counter;
                        }
                    }
                    index1 = index1 - temp;
                }
            }
        }
        if(index1.x >= ((COLs-2)/2 +1) ){
            Vector2 temp = Vector2.right;
            int lastChecked = 0;
            if(logic[(int)index1.x,(int)index1.y] == false){
                 while(index1.x >= (COLs-2)/2 +1){
                    if(lastChecked == (COLs-2)/2 +1) break;
                    for(int counter = (int)(index1-temp).x ; counter >= (COLs-2)/2 +1;counter-- ){
                        if(logic[counter,(int)index1.y]==true){
                            changeGameObject(index1 , new Vector2(counter,index1.y));
                            lastChecked = counter;
                            break;
                        }else{
                            lastChecked = counter;
                        }
                    }
                    index1 = index1 - temp;
                }
            }
        }
    }
     void applyTwoForceXIn(Vector2 index1){
        if(index1.x <=  (COLs-2)/2){
            applyOneForceXRight(index1);
        }
        if(index1.x >= ((COLs-2)/2 +1)){
            applyOneForceXLeft(index1);
        }
    }

//------------------------------------------------------
    public void compareItem(int x , int y){
        if(item1 == null){ //item1 Chưa có
            item1 = item[x,y]; //Assign item1
               red1.transform.position = item1.transform.position;
               red1.SetActive(true);

        }else{
            item2 = item[x,y]; //item1 có rồi
            // Clicking the same tile twice just clears the selection.
            if(item1!=item2){  //item2 khác ngoại lệ

                Vector2 index1 = new Vector2(item1.GetComponent<TouchHandle>().x , item1.GetComponent<TouchHandle>().y);////x,y item 1
                Vector2 index2 = new Vector2(x,y);   ///x,y item 2
                // Both checks must pass before logic changes: the path search needs both endpoints
                // still marked occupied.
                if(compareNumber(index1,index2) && compareLogic(index1,index2)){  ///Cùng số, có 2 điều kiển xóa

                    activeNumber = activeNumber - 2;
                    score += 20;
                    // Must run before the gravity moves below. changeGameObject swaps item
                    // entries, so the points pushed afterwards would refer to the wrong objects.
                    countingPoint(index1,index2,checkPoint); ///Đếm các điểm trên đường đi
                    StartCoroutine("lineFade");
                    item1.SetActive(false);
                    item2.SetActive(false);
                    logic[(int)index1.x,(int)index1.y] = false; ///Xóa cả 2 vật khỏi logic
                    logic[(int)index2.x,(int)index2.y] = false; ///Xóa cả 2 vật khỏi logic
                    if(level == 2){
                        applyOneForceYUp(index1);
                        applyOneForceYUp(index2);
                    }
                    if(level == 3){
                        applyTwoForceXOut(index1);
                        applyTwoForceXOut(index2);
                    }
                    if(level == 4){
                        randomOneForce(Random.Range(1,5));
                    }    
                    // Gravity has moved tiles, so typePos is rebuilt before the dead-end check
                    // reads it.
                    posCollection();
                    positiveList.Clear();
                    if(checkEndGame()){  ////NẾU KHÔNG CÓ ĐƯỜNG ĐI
                        // If no pair can be linked and tiles are still left, it shuffles until a
                        // move exists. This loop does not end if no arrangement of the remaining
                        // tiles gives a path.
                        if(activeNumber==0){
                             youWin();
                        }else{
                            do{
                            shuffle();
                            }while(checkEndGame());
                        }
                    }
                }
            }
                connectPoints.Clear();
                item1 = null;
                item2 = null;
                red1.SetActive(false);
        }
    }
    public void nonInterable(){
        for(int i = 1 ; i < ROWs-1 ; i ++){
            for(int j =1 ; j< COLs -1 ; j++){
                item[j,i].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Ends the round. Freezes time and adds a time bonus of (timeLeft % 10) * 30, e.g. 47 left
    /// gives 7*30 = 210. Updates the best score for levels 1 to 4 and unlocks the next level up to
    /// 4.
    /// </summary>
    void youWin(){
        Time.timeScale = 0;
        score += timeControler.GetComponent<Timer>().timeLeft %10 * 30;
        youWinScore.GetComponent<Text>().text =  "" + score;
        // GameObject.Find returns only active objects, so calling this a second time would get
        // null here.
        GameObject.Find("pause").SetActive(false);
        GameObject.Find("music").SetActive(false);
        GameObject.Find("timeCountDown").SetActive(false);
        youWinScore.SetActive(true);
        
        win.SetActive(true);
        switch(level){
            case 1 : GameObject.Find("level").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL1");
            break;
            case 2 : GameObject.Find("level").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL2");
            break;
            case 3 : GameObject.Find("level").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL3");
            break;
            case 4 : GameObject.Find("level").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL4");
            break;
            case 5 : GameObject.Find("level").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL5");
            break;
            case 6 : GameObject.Find("level").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL6");
            break;
        }
        if(GlobalVariable.instance.currentLevel <=4){
            switch(GlobalVariable.instance.currentLevel){
                case 1 : if(GlobalVariable.instance.level1BestScore < score){
                    GlobalVariable.instance.level1BestScore = score;
                    bestScore.SetActive(true);
                }
                break;
                case 2 : if(GlobalVariable.instance.level2BestScore < score){
                    GlobalVariable.instance.level2BestScore = score;
                    bestScore.SetActive(true);
                }
                break;
                case 3 : if(GlobalVariable.instance.level3BestScore < score){
                    GlobalVariable.instance.level3BestScore = score;
                    bestScore.SetActive(true);
                }
                break;
                case 4 : if(GlobalVariable.instance.level4BestScore < score){
                    GlobalVariable.instance.level4BestScore = score;
                    bestScore.SetActive(true);
                }
            break;
        }
        }
        if(GlobalVariable.instance.currentLevel < 4){
            GlobalVariable.instance.currentLevel ++;
        }
        saveLevelData();
        
    }
      /// <summary>
      /// True when no remaining pair can be joined. The first pair found adds its first cell to
      /// positiveList and returns false.
      /// </summary>
      private bool checkEndGame(){
        for(int i = 0 ; i <28 ; i++ ){
            for(int j = 0 ; j<3 ; j++ ){
                // Only slots 0..2 can start a pair; slot 3 is only compared as a partner. Cleared
                // slots hold -1,-1, and indexing logic with them would go out of range, so every
                // slot must hold a real cell when this runs.
                if(logic[(int)typePos[i][j].x,(int)typePos[i][j].y]){
                    for(int k = j+1 ; k<4  ; k++ ){
                        if(logic[(int)typePos[i][k].x,(int)typePos[i][k].y] && compareLogic(typePos[i][j],typePos[i][k])){
                            if(! positiveList.ContainsKey(typePos[i][j])){ ///TỌA ĐỘ KHÔNG TỒN TẠI
                                positiveList.Add(typePos[i][j],i+1);
                            }
                            return false; ///Nếu có đường đi
                        }
                    }
                }
            }  
        }
        return true;
    }
    /// <summary>
    /// Moves item[index1] from index2's position toward its own over about one second, shifting by
    /// the distance times deltaTime on each frame.
    /// </summary>
    IEnumerator changePosAnim(Vector2 index1,Vector2 index2){
         int ctrlx1 = (int)(index1.x);   
        int ctrly1 = (int)(index1.y);
        int ctrlx2 = (int)(index2.x);
        int ctrly2 = (int)(index2.y);

        Vector3 distance = new Vector3((index1-index2).x ,(index1-index2).y , item[ctrlx1,ctrly1].transform.position.z); //X,Y cần di chuyển
        item[ctrlx1,ctrly1].transform.position = item[ctrlx2,ctrly2].transform.position;

        float counter = 0f;

        while(counter <1f){
            item[ctrlx1,ctrly1].transform.position += new Vector3(distance.x * Time.deltaTime , distance.y * Time.deltaTime , distance.z);
            /// Bien dem thoi gian deltatime tinh tien cho den khi bang 1s
            counter += Time.deltaTime;
            yield return 0;
        }       
    }
    void instantlyChangePos(Vector2 index1 , Vector2 index2){ ///Đổi vị trí trực tếp
        int ctrlx1 = (int)(index1.x);   
        int ctrly1 = (int)(index1.y);
        int ctrlx2 = (int)(index2.x);
        int ctrly2 = (int)(index2.y);

        Vector3 temp = item[ctrlx1,ctrly1].transform.position;
        item[ctrlx1,ctrly1].transform.position = item[ctrlx2,ctrly2].transform.position;
        item[ctrlx2,ctrly2].transform.position = temp;
    }
    /// <summary>
    /// Swaps two cells completely: occupancy, object, world position, TouchHandle coordinates,
    /// typePos entries and tile number. The typePos entries are updated before the numbers are
    /// swapped, because they are looked up by each cell's old number.
    /// </summary>
    void changeGameObject(Vector2 index1, Vector2 index2){ ///Hoán đổi 2 vật
        int ctrlx1 = (int)(index1.x);   
        int ctrly1 = (int)(index1.y);
        int ctrlx2 = (int)(index2.x);
        int ctrly2 = (int)(index2.y);

        bool logicTemp = logic[ctrlx1 , ctrly1]; ///đổi logic
        logic[ctrlx1 , ctrly1] = logic[ctrlx2 , ctrly2];
        logic[ctrlx2 , ctrly2] = logicTemp;

        GameObject ObjectTemp = item[ctrlx1,ctrly1];    ///Đổi GameObject

        item[ctrlx1,ctrly1] = item[ctrlx2,ctrly2];
        item[ctrlx2,ctrly2] = ObjectTemp;

        Vector3 temp = item[ctrlx1,ctrly1].transform.position;  ///Đổi vị trí

        item[ctrlx1,ctrly1].transform.position = item[ctrlx2,ctrly2].transform.position;
        item[ctrlx2,ctrly2].transform.position = temp;

        int tempX = item[ctrlx1,ctrly1].GetComponent<TouchHandle>().x;   
        int tempY = item[ctrlx1,ctrly1].GetComponent<TouchHandle>().y;

        item[ctrlx1,ctrly1].GetComponent<TouchHandle>().x = item[ctrlx2,ctrly2].GetComponent<TouchHandle>().x;   
        item[ctrlx1,ctrly1].GetComponent<TouchHandle>().y = item[ctrlx2,ctrly2].GetComponent<TouchHandle>().y;

        item[ctrlx2,ctrly2].GetComponent<TouchHandle>().x = tempX;   
        item[ctrlx2,ctrly2].GetComponent<TouchHandle>().y = tempY;

        ///Đổi tọa độ trong type + logic

        for(int i=0;i<=3;i++){
            // An empty cell can still hold a number it had before. Its stale typePos entry is kept
            // only by chance, so posCollection rebuilds the list afterwards.
            if(index1 == typePos[imageNumber[ctrlx1,ctrly1]-1][i]){
                typePos[imageNumber[ctrlx1,ctrly1]-1][i] = index2;
                break; ///Kiểm tra đã bằng nhau thì thoát vòng lặp
            }
        }

        for(int i=0;i<=3;i++){
            if(index2 == typePos[imageNumber[ctrlx2,ctrly2]-1][i]){
                typePos[imageNumber[ctrlx2,ctrly2]-1][i] = index1;
                break;
            }
        }

        int temp2 = imageNumber[ctrlx1,ctrly1];   ///Đổi số trong 2 vật
        imageNumber[ctrlx1,ctrly1] = imageNumber[ctrlx2,ctrly2];
        imageNumber[ctrlx2,ctrly2] = temp2;

    }
    /// <summary>
    /// Swaps each occupied cell with a random occupied cell in a different row and column. Empty
    /// cells stay where they are, so the number of tiles is unchanged.
    /// </summary>
    private void shuffle(){  ///Xáo bài
        positiveList.Clear(); ///Xóa các vị trí có thể cost

        int ctrlx1 = 0;
        int ctrly1 = 0;

        for(int i= 1 ; i<ROWs-1 ; i++){ //Hàng
            for(int j = 1 ; j < COLs-1 ; j++){ ///Cột
                if(logic[j,i]==true){
                    do{
                        ctrlx1 = Random.Range(1,COLs-1);
                        ctrly1 = Random.Range(1,ROWs-1);
                    }while(logic[ctrlx1,ctrly1]==false || ctrlx1==j || ctrly1 ==i);
                    /// Nếu random ra ô trống hoặc cùng cột/hàng với vật đang xét thì loop
                    
                    changeGameObject(new Vector2(j , i) , new Vector2(ctrlx1 , ctrly1));
                }
            }
        }
        posCollection(); ///Sau khi đổi vị trí, sắp xếp lại imageNumber và typePos
    }
    /// <summary>
    /// Rebuilds typePos from imageNumber for every interior cell, including empty ones, so each
    /// number keeps four entries and no -1,-1 remains for checkEndGame to read.
    /// </summary>
    private void posCollection(){ ///Thu thập & sắp xếp lại imageNumber và typePos

        
        ///Khởi tạo giá trị mặc định cho typePos
        for(int i = 0 ; i<28 ; i++){
            for(int j = 0; j < 4 ; j++){
                typePos[i][j] = new Vector2(-1,-1);
            }
        }
        for(int i =1 ; i < ROWs-1 ; i++){ ///Thu thập
            for(int j =1 ; j < COLs-1 ; j++){
                for(int k=0;k < 4 ; k++){
                    int number = imageNumber[j,i] - 1;
                    if(typePos[number][k] == new Vector2(-1,-1)){ ///Nếu tọa độ tại vị trí k nào đó = -1,-1 thì gán vị trí mới vào đó
                        typePos[number][k] = new Vector2(j,i);
                        break;
                    }
                }
                item[j,i].GetComponent<TouchHandle>().imageNumber = imageNumber[j,i];
            }
        }
    }
//-----------------
    public void createMap(){
        Vector3 baseVector = new Vector3(0,0,0);

        float changePointVector = 2.6f;

        int tileNumber=1;
        int cellsWithNumber=0;

        for(int i = 0 ; i<28 ; i++){
            typePos[i] = new Vector2[4];
            for(int j=0 ; j<4 ; j++){
              typePos[i][j] = new Vector2(-1,-1);
            }
        }

        for(int i =0 ; i < ROWs ; i++){
            for(int j = 0 ; j < COLs ; j++){
                //Tạo 1 GameObject mới
                if(j==0 || j == COLs-1 || i ==0 || i==ROWs-1){
                    logic[j,i] = false;
                    item[j,i] = new GameObject();
                    item[j,i].SetActive(false);
                    item[j,i].transform.position = new Vector3(-19.5f , 12.7f , 0);
                }else{

                    // Each tile number is given to four interior cells in turn: 14*8 = 112 cells
                    // give numbers 1..28, matching the 28 rows of typePos.
                    if(cellsWithNumber!=4){ ///Giới hạn 4 lần lặp
                        cellsWithNumber++;
                    }else{
                        cellsWithNumber = 1;
                        tileNumber++;
                    }
                    logic[j,i] = true;
                    imageNumber[j,i] = tileNumber; 
                    item[j,i] =(GameObject)Instantiate(Prefab); ///Tạo GameObject
                    item[j,i].GetComponent<TouchHandle>().x = j;
                    item[j,i].GetComponent<TouchHandle>().y = i;    
                }

                item[j,i].transform.SetParent(gameObject.transform); ///Gán cha đúng vị trí
                item[j,i].transform.position  += baseVector; ///Tọa độ vật
                baseVector.x += changePointVector;

                if(j == (COLs-1)){///Xuống dòng
                    baseVector.x = 0;
                    baseVector.y -= changePointVector;
                }
            }
        }
        int ctrlx ,ctrly ,sub;
        // Swaps each interior cell's number with a random interior cell. Only numbers move, so
        // each number still appears on exactly four cells.
        for(int i = 1 ; i<ROWs-1 ; i++){
            for(int j = 1 ; j < COLs-1 ; j ++){
                ctrlx = Random.Range(1,COLs-1);///Số ngẫu nhiên cột
                ctrly = Random.Range(1,ROWs-1);

                sub = imageNumber[j,i];  ///ĐỔi logic và tọa độ
                imageNumber[j,i] = imageNumber[ctrlx,ctrly];
                imageNumber[ctrlx,ctrly] = sub;
            }
        }

        for(int i =1 ; i<ROWs-1 ; i ++){ ///Số vòng lặp hàng
            for(int j = 1 ; j <COLs-1 ; j ++){ ///Số vòng lập cột
                item[j,i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Monsters/130/" + imageNumber[j,i]); 
                
                // Stores this cell in the first free slot of its number's four-entry list. The
                // -1,-1 sentinel marks a free slot and must match what posCollection resets to.
                for(int k =0; k <4 ; k ++){ //Lấy tọa độ x và y
                    int number = imageNumber[j,i]-1;
                    if(typePos[number][k] == new Vector2(-1,-1)){ 
                        typePos[number][k] = new Vector2(j,i);
                        break;
                    }
                }
                item[j,i].GetComponent<TouchHandle>().imageNumber = imageNumber[j,i];
            
            }
        }
    }
    
    /// <summary>
    /// The line renderers are looked up here, before createMap, because compareItem and lineFade
    /// need them. The renderers start hidden.
    /// </summary>
    void Awake()
    {
        pointA = GameObject.Find("lineRenderA").GetComponent<LineRenderer>();
        pointB = GameObject.Find("lineRenderB").GetComponent<LineRenderer>();
        pointC = GameObject.Find("lineRenderC").GetComponent<LineRenderer>();

       pointA.SetWidth(0.2f,0.2f);
       pointB.SetWidth(0.2f,0.2f);
       pointC.SetWidth(0.2f,0.2f);

     pointA.GetComponent<Renderer>().enabled = false;
     pointB.GetComponent<Renderer>().enabled = false;
     pointC.GetComponent<Renderer>().enabled = false;

        createMap();
    }

    /// <summary>
    /// Any stored level outside 1..7 falls back to level 1. Only levels 2, 3 and 4 add gravity
    /// after a match.
    /// </summary>
    void Start(){
        Time.timeScale = 1;
        loadLevelData();
        if(level > 7 || level < 1){
            level = 1;
        }
        connectPoints.Clear();
         red1.SetActive(false);
        score = 0;
    }
    
    // Update is called once per frame
    void Update(){
       scoreText.GetComponent<Text>().text =  "Score : " + score;
       // In a development build the space key calls youWin right away while the round runs.
       if(Debug.isDebugBuild && timeControler.activeSelf && Input.GetKeyDown("space")){
            youWin();
       }
    }
}
