// 버튼에서 부르는 함수: 답을 받아 화면의 칸에 보여 준다.

function showText(id, text) {
    document.getElementById(id).textContent = text;
}

// 입출고입력: 입력한 전체를 재고원장에 저장한다.
function saveAll() {
    fetch('/Home/SaveAll')
        .then(function (res) { return res.text(); })
        .then(function (text) { showText('saveAllResult', text); });
}

// 상품코드관리: 엑셀 파일을 만든 다음 내려받는다.
function exportExcel() {
    fetch('/Item/ExportExcel', { method: 'POST' })
        .then(function (res) { return res.json(); })
        .then(function (data) {
            showText('excelResult', data.fileName);
            window.location.href = '/Item/Download';
        });
}

// 상품코드관리: 서버에 있는 엑셀 파일의 상품을 가져온다.
function importExcel() {
    var path = document.getElementById('importPath').value;
    fetch('/Import?sFileName=' + encodeURIComponent(path))
        .then(function (res) { return res.text(); })
        .then(function (text) { showText('excelResult', text); });
}
