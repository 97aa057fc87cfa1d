using UnityEngine;

[System.Serializable]
public class Drag : MonoBehaviour {
public Vector3 pos;
private int grid = 1 << 8;
private int obj = 1 << 9;
private int icons = 1 << 11;
private int sw_points = 1 << 15;
public Collider2D cell;
public Collider2D cell2;
public Collider2D cellUp;
public Collider2D cellDown;
public Collider2D gridCell;
public Transform drop_Pref;
public bool drag = false;
public bool check = false;
public Vector2 deltaPos;
public Component[] allChildren; //Children
public Vector2 cellPos;
public Vector2 tempPos;
public Collider2D[] list;
public float tempDist = 0;
public Collider2D tempUnit;
public Vector2 mouseFirstPos;
public Vector2 mouseCurPos;
public float mouseDist = 0;
public int orderCounter;
public Transform objectIcons;
public Transform OrderCount;
public GameObject[] Objects;

public void Start () {
	objectIcons = GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref;
	OrderCount = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
}
public void Update () {
	if(!Var.simulate){
	//Открепляем Обьект от меню и делаем обьект ожидателем для Drag (cell)
	if(Input.GetMouseButtonDown(0)){
		pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		cell = Physics2D.OverlapPoint(pos, obj);
		cellDown = Physics2D.OverlapPoint(pos, icons);
		if(cell != null && cell.tag == "Obj" && cell.name != "Block"){
			check = true;
			mouseFirstPos = pos;
			tempPos = cell.transform.position;
			cellPos = tempPos;
			deltaPos = pos - cell.transform.position;
		}
	}
	
	//Соблюдаем дистанцию между мышью, для короткого нажатия на обьект (для однодневных путешествий)
	if(check == true)
	mouseDist = Vector2.Distance(mouseFirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition));
	//----
	
	//Если обьект ожидатель - делаем обычным для Drag и отлепляем от меню (cell) + меняем Tag ячейки, с которой отлепили на UnusedCell
	//----
	if(mouseDist > 0.1f && check == true){
	// The drag state is entered once. check is cleared here, so this block never runs twice for
	// one press.
	mouseDist = 0;
	drag = true;
	check = false;
	gridCell = Physics2D.OverlapPoint(cell.transform.position, grid);
	// The start cell is freed at pickup so it can take the module again on drop.
	gridCell.tag = "UnusedCell";
	
	//Переносим обьект на верхнюю часть всего - даже зависимых от обьекта
	allChildren = cell.GetComponentsInChildren(typeof(Transform));
		foreach (Transform child in allChildren) {
			if(child.GetComponent("Renderer")) child.GetComponent<Renderer>().sortingLayerName = "TopLayer";
		}
		
	GameObject.Find("Audio").SendMessage("DragPlay");	
	}
	
	//Если обьект стал обычым - следуем за мышью. Так же меняем поверхность его коллайдера на невзаимодействующую (для коррекной сортировки в OverlapPoint)
	if(drag == true){
		// With the collider off, the dragged module cannot be picked up by OverlapPoint calls on
		// the obj layer while it moves.
		cell.GetComponent<Collider2D>().enabled = false;
		pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		pos.z = 0;
		// deltaPos keeps the grab offset, so the module does not jump to centre on the cursor.
		cell.transform.position = pos - (Vector3)deltaPos;
		
	}
	//----
	
	//Если мышь не зажата - обнуляем переменнную mouseDist (если не сделать это, то иногда объекты ведут себя неправильно)
	if(drag == false) mouseDist = 0;	
	//----
	
	//Если мышу отпустили и drag = true:
	if(Input.GetMouseButtonUp(0) && drag == true){
	check = false;
	drag = false;
	// Any free cell inside the 0.1 search radius is nearer than 10, so the first candidate always
	// replaces this starting distance.
	tempDist = 10; //Для корректной работы метода
	list = Physics2D.OverlapCircleAll(cell.transform.position, 0.1f, grid);
		//Если список массива ячеек в радиусе 0.1 не 0 (т.е перенесенный объект попал на ячейку и камера на месте - тогда ставим его на ближайшую от нав ячейку. Решает проблему при маленьком движении камеры)
	if(list.Length != 0){ 
		//цикл, который рассчитывает ближайшую свободную ячейку. Запоминает ее в tempUnit + передаем координаты в tempPos
		foreach(Collider2D cell2 in list){
				float comp;
				comp = Vector2.Distance(cell2.transform.position, cell.transform.position);
				// Only free cells are candidates. The cell the drag started from was retagged
				// UnusedCell on pickup, so dropping back in place snaps to it again.
				if(cell2.tag == "UnusedCell" && comp < tempDist == true){
					tempUnit = cell2;
					tempDist = comp;
					tempPos = cell2.transform.position;
				}
			}
	//----
		if(cell.transform.position.y < 2.5f || cell.transform.position.y > 11.5f || cell.transform.position.x > 7.5f || cell.transform.position.x < 0.5f){
		Destroy(cell.gameObject);
		// The start cell is looked up again by the position saved at pickup, because the module
		// itself is destroyed.
		gridCell = Physics2D.OverlapPoint(cellPos, grid);
		gridCell.tag = "UnusedCell";
		
		//Скрываем ордер каунт
		OrderCount.gameObject.SetActive(false);
		objectIcons.gameObject.SetActive(true);
		Objects = GameObject.FindGameObjectsWithTag ("Obj");
		foreach(GameObject Object in Objects){Object.SendMessage("SelectOff"); GameObject.Find("Main Camera").SendMessage("SetModulsCount");}
			
		}else{
		//Иначе позиция обьекта = ячейке, на которую отпустили обьект + обьект появляется, а не просто телепортируется с анимацией
		Instantiate(drop_Pref, tempPos, Quaternion.identity);
		cell.transform.position = tempPos;
		cell.GetComponent<Collider2D>().enabled = true;
		gridCell = Physics2D.OverlapPoint(tempPos, grid);
		gridCell.tag = "UsedCell";
		
		//Возвращаем sortinglayer (родитель + дочерние компоненты)
		allChildren = cell.GetComponentsInChildren(typeof(Transform));
		foreach (Transform child in allChildren) {
			if(child.GetComponent("Renderer")) child.GetComponent<Renderer>().sortingLayerName = "Default";
			
		}
		GameObject.Find("Audio").SendMessage("DropPlay");
		}
		//----
	  }
		//Утсановка обьекта на черный блок. Тоже самое, что и выше
		if(list.Length == 0) if(cell.transform.position.y < 2.5f || cell.transform.position.y > 11.5f || cell.transform.position.x > 7.5f || cell.transform.position.x < 0.5f){
		Destroy(cell.gameObject);
		gridCell = Physics2D.OverlapPoint(cellPos, grid);
		gridCell.tag = "UnusedCell";
		
		//Скрываем ордер каунт
		OrderCount.gameObject.SetActive(false);
		objectIcons.gameObject.SetActive(true);
		Objects = GameObject.FindGameObjectsWithTag ("Obj");
		foreach(GameObject Object in Objects){Object.SendMessage("SelectOff");}
		GameObject.Find("Main Camera").SendMessage("SetModulsCount");
		GameObject.Find("Audio").SendMessage("DeleteModPlay");
		}
		//----
	}

	//----//
	//Резервная ячейка для вывода/скрытия ордера
	if(Input.GetMouseButtonUp(0) && drag == false && check == true){
	Objects = GameObject.FindGameObjectsWithTag ("Obj");
	foreach(GameObject Object in Objects) Object.SendMessage("SelectOff");
	
	pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	cellUp = Physics2D.OverlapPoint(pos, icons); //1 << 11 - Иконки модулей
	check = false;
	drag = false;
	// The tap branch reads OrderVar from cell, so every module tagged Obj and not named Block must
	// carry an OrderVar.
	orderCounter = cell.GetComponent<OrderVar>().orderCounter;
	OrderCount.gameObject.SetActive(true);
	//Прячем меню(если игрок открыл модули)
	if(GameObject.Find("objectIcons")) GameObject.Find("objectIcons").gameObject.SetActive(false);
	GameObject.Find("OrderCount").SendMessage("Link", cell.transform);
	//SendMessage Меняет иконки
	cell.SendMessage("SelectOn");
	GameObject.Find("Audio").SendMessage("SelectPlay");
	}
	}
}
}
